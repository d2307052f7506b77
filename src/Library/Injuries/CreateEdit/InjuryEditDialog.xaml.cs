/*
 * Dialog view whose XAML bindings read from the injected view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Injuries.CreateEdit;

public partial class InjuryEditDialog : DialogContent<bool>
{
    public InjuryEditDialog(InjuryEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // Elements built by InitializeComponent inherit this context for their bindings.
        BindingContext = viewModel;
    }
}
