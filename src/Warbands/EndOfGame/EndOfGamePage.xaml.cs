/*
 * Binds the end-of-game page to an injected view model and hands back-button presses to that view
 * model's exit command.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

public partial class EndOfGamePage : ContentPage
{
    public EndOfGamePage(EndOfGamePageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        Components.VerticalScrollHint.Attach(StepScroll, DownHint);
    }

    protected override bool OnBackButtonPressed()
    {
        if (BindingContext is EndOfGamePageViewModel vm)
            vm.ExitCommand.Execute(null);
        // Returning true consumes the press so the page is not popped, even when no matching view
        // model is bound.
        return true;
    }
}
