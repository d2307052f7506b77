/*
 * Dialog content yielding a bool result, its XAML view bound to the supplied view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.MagicSchools.CreateEdit;

public partial class MagicSchoolEditDialog : DialogContent<bool>
{
    public MagicSchoolEditDialog(MagicSchoolEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the XAML resolve against this view model.
        BindingContext = viewModel;
    }
}
