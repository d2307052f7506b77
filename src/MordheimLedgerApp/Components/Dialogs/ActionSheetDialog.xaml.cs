
/*
 * Dialog view typed to an int result, with its XAML bindings resolving against the injected view
 * model.
 */
namespace MordheimLedgerApp.Components.Dialogs;

public partial class ActionSheetDialog : DialogContent<int>
{
    public ActionSheetDialog(ActionSheetDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
