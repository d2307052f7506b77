/*
 * Hosts a bool-typed dialog whose content is built from XAML and bound to the injected view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit;

public partial class HiredSwordDetailDialog : DialogContent<bool>
{
    public HiredSwordDetailDialog(HiredSwordDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent, so the XAML-defined bindings resolve against this view
        // model.
        BindingContext = viewModel;
    }
}
