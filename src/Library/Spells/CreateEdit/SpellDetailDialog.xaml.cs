/*
 * Dialog yielding a bool result, showing spell details from an injected view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Spells.CreateEdit;

public partial class SpellDetailDialog : DialogContent<bool>
{
    public SpellDetailDialog(SpellDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the XAML resolve against this view model.
        BindingContext = viewModel;
    }
}
