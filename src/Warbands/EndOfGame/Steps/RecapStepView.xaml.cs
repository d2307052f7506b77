/*
 * Content view whose constructor builds its layout from XAML markup.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class RecapStepView : ContentView
{
    /// <summary>
    /// Without InitializeComponent, the view's XAML-declared controls are never created.
    /// </summary>
    public RecapStepView()
        => InitializeComponent();
}
