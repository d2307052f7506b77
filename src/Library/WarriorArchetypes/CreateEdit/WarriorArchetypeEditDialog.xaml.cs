/*
 * Dialog view returning a bool result, using the view model passed in by its creator as the
 * binding source.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

public partial class WarriorArchetypeEditDialog : DialogContent<bool>
{
    public WarriorArchetypeEditDialog(WarriorArchetypeEditDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
