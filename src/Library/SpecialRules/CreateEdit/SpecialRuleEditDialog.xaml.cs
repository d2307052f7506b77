/*
 * Code-behind for the special rule edit dialog, which yields a bool result and binds its view to
 * the view model passed in.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.SpecialRules.CreateEdit;

public partial class SpecialRuleEditDialog : DialogContent<bool>
{
    public SpecialRuleEditDialog(SpecialRuleEditDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
