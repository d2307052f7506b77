/*
 * Loads its XAML markup and binds it to the supplied view model.
 */
namespace MordheimLedgerApp.Components.Dialogs;

public partial class ChipDetailDialog : DialogContent<bool>
{
    public ChipDetailDialog(ChipDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
