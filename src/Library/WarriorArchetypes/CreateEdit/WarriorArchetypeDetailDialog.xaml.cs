/*
 * Dialog content that returns a bool, built from its XAML layout and bound to the supplied view
 * model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

public partial class WarriorArchetypeDetailDialog : DialogContent<bool>
{
    public WarriorArchetypeDetailDialog(WarriorArchetypeDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent, so the elements it loads inherit this binding context.
        BindingContext = viewModel;
    }
}
