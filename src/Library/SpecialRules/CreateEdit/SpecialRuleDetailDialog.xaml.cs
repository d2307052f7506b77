/*
 * Dialog content, typed to a bool result, whose XAML bindings resolve against the view model
 * passed in.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.SpecialRules.CreateEdit
{
    public partial class SpecialRuleDetailDialog : DialogContent<bool>
    {
        public SpecialRuleDetailDialog(SpecialRuleDetailDialogViewModel viewModel)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so the bindings declared in XAML already exist.
            BindingContext = viewModel;
        }
    }
}
