/*
 * Dialog content with a bool result type that builds its XAML view, then binds it to the given
 * view model.
 */
namespace MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit;

public partial class WarbandArchetypeDetailDialog : MordheimLedgerApp.Components.Dialogs.DialogContent<bool>
{
    public WarbandArchetypeDetailDialog(WarbandArchetypeDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent, so the bindings that call creates resolve against this
        // view model.
        BindingContext = viewModel;
    }
}
