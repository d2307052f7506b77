namespace MordheimLedgerApp.Features.Library.Injuries.CreateEdit;

using MordheimLedgerApp.Components.Dialogs;

/// <summary>
/// Dialog for viewing an injury's full details.
/// Uses the LIST page card style with a close X button.
/// </summary>
public partial class InjuryDetailDialog : DialogContent<bool>
{
    public InjuryDetailDialog(InjuryDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent; the XAML's compiled bindings (x:DataType) expect an
        // InjuryDetailDialogViewModel, and the dialog's result type is bool.
        BindingContext = viewModel;
    }
}
