/*
 * Dialog content typed on bool that loads its markup, then binds it to the supplied view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Settings.ContentConflicts;


public partial class ContentConflictsDialog : DialogContent<bool>
{
    public ContentConflictsDialog(ContentConflictsDialogViewModel viewModel)
    {
        InitializeComponent();
        // Assigned after InitializeComponent, so the markup's bindings resolve against this view
        // model.
        BindingContext = viewModel;
    }
}
