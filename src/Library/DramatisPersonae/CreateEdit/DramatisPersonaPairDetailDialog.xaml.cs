/*
 * Dialog content view built from its XAML layout, using the injected view model as its binding
 * source.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae.CreateEdit;

public partial class DramatisPersonaPairDetailDialog : DialogContent<bool>
{
    public DramatisPersonaPairDetailDialog(DramatisPersonaPairDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the XAML resolve against this view model.
        BindingContext = viewModel;
    }
}
