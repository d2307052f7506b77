/*
 * Dialog content with a bool result whose XAML binds to the supplied view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit;

public partial class RacialProfileEditDialog : DialogContent<bool>
{
    public RacialProfileEditDialog(RacialProfileEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent, once the XAML elements that bind to it exist.
        BindingContext = viewModel;
    }
}
