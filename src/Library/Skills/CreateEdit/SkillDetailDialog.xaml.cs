/*
 * Dialog content yielding a bool result, whose XAML bindings resolve against the view model passed
 * in.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Skills.CreateEdit;

public partial class SkillDetailDialog : DialogContent<bool>
{
    public SkillDetailDialog(SkillDetailDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
