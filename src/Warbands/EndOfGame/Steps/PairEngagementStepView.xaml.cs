/*
 * Code-behind for a XAML content view; construction only loads its markup.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class PairEngagementStepView : ContentView
{
    public PairEngagementStepView()
    {
        // Builds the controls declared in the paired XAML file.
        InitializeComponent();
    }
}
