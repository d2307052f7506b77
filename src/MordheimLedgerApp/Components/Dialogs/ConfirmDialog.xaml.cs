/*
 * Dialog page yielding a bool result; its compiled XAML binds to the supplied view model.
 */
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Components.Dialogs;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfirmDialog : DialogContent<bool>
{
    public ConfirmDialog(ConfirmDialogViewModel viewModel)
    {
        this.InitializeComponent();
        // Assigned after InitializeComponent, so the XAML-created controls inherit this binding
        // context.
        BindingContext = viewModel;
    }
}
