/*
 * Dialog content that yields a bool result, with XAML bindings that resolve against the view model
 * passed to its constructor.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit;

public partial class WarbandArchetypeEditDialog : DialogContent<bool>
{
    public WarbandArchetypeEditDialog(WarbandArchetypeEditDialogViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
    }
}
