/*
 * Dialog returning a bool whose XAML form sits above the footer, all bound to the given view
 * model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit
{
    public partial class HiredSwordEditDialog : DialogContent<bool>
    {
        public HiredSwordEditDialog(HiredSwordEditDialogViewModel viewModel)
        {
            // Runs first so Content holds the XAML form before it is wrapped.
            InitializeComponent();
            // The footer's buttons go under the form.
            Content = new VerticalStackLayout { Content, DialogFooter };
            BindingContext = viewModel;
        }
    }
}
