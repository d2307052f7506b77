/*
 * Code-behind for a XAML content view whose constructor only loads its markup.
 */
#pragma warning disable IL2026, IL3050
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class WyrdstoneSaleStepView : ContentView
{
    public WyrdstoneSaleStepView()
    {
        InitializeComponent();
    }
}
