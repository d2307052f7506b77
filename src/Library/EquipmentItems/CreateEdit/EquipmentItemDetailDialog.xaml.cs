/*
 * Builds the XAML-defined dialog view and binds it to the view model passed in by its creator.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.EquipmentItems.CreateEdit;

public partial class EquipmentItemDetailDialog : DialogContent<bool>
{
    public EquipmentItemDetailDialog(EquipmentItemDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the XAML resolve against this view model.
        BindingContext = viewModel;
    }
}
