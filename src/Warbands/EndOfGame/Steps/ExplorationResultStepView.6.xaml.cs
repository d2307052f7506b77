namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : ContentView
{
}
