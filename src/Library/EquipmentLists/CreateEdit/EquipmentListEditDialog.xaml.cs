/*
 * Dialog content typed on bool whose XAML view binds to the caller-supplied view model.
 */
namespace MordheimLedgerApp.Features.Library.EquipmentLists.CreateEdit;

public partial class EquipmentListEditDialog : Components.Dialogs.DialogContent<bool>
{
    public EquipmentListEditDialog(EquipmentListEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // Assigned after InitializeComponent, so the bindings created from XAML resolve against
        // this view model.
        BindingContext = viewModel;
    }
}
