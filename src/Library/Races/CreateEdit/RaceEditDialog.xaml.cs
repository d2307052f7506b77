/*
 * Shows the race edit markup as dialog content, with its bindings resolved against the supplied
 * view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Races.CreateEdit;

public partial class RaceEditDialog : DialogContent<bool>
{
    public RaceEditDialog(RaceEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the markup loaded above read from this view model.
        BindingContext = viewModel;
    }
}
