/*
 * Code-behind for a content view whose layout is defined in XAML.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationRollStepView : ContentView
{
    public ExplorationRollStepView()
    {
        // Builds the XAML children, so named elements exist only after this call.
        InitializeComponent();
    }
}
