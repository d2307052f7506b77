namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

/// <summary>Body for the <c>PairDuel</c> resume step.</summary>
public partial class PairDuelStepView : ContentView
{
    public PairDuelStepView()
    {
        // Builds the XAML tree; bindings resolve against EndOfGamePageViewModel supplied as
        // BindingContext.
        InitializeComponent();
    }
}
