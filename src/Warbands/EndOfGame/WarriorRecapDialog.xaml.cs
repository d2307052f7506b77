/*
 * Code-behind for a dialog that yields a bool result, with the view model it receives set as the
 * binding source.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

public partial class WarriorRecapDialog : DialogContent<bool>
{
    public WarriorRecapDialog(WarriorRecapDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
