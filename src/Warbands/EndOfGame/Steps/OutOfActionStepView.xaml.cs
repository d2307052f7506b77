/*
 * Code-behind for a content view whose only work is loading its XAML layout.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class OutOfActionStepView : ContentView
{
    public OutOfActionStepView()
    {
        // Builds the controls declared in the paired XAML file.
        InitializeComponent();
    }
}
