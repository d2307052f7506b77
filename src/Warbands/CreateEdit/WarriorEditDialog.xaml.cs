/*
 * Dialog content with a bool result, whose XAML view binds to the view model given at
 * construction.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarriorEditDialog : DialogContent<bool>
{
    public WarriorEditDialog(WarriorEditDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
