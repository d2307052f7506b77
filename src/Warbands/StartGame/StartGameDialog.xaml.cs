/*
 * Dialog content that yields a bool result and binds its XAML layout to the view model passed in.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Warbands.StartGame;

public partial class StartGameDialog : DialogContent<bool>
{
    public StartGameDialog(StartGameDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
