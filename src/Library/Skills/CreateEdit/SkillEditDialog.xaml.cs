/*
 * Dialog content yielding a bool result; it loads its XAML layout and binds it to the supplied
 * view model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Skills.CreateEdit;

public partial class SkillEditDialog : DialogContent<bool>
{
    public SkillEditDialog(
        SkillEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // XAML bindings in this dialog resolve against this view model.
        BindingContext = viewModel;
    }
}
