/*
 * Shows the skill list for picking skills: the view model is switched to selector mode before
 * binding, and each appearance reloads it unless a read-only dialog is closing.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Skills;

public partial class SkillSelectorPage : ContentPage
{
    public SkillSelectorPage(SkillViewModel viewModel)
    {
        InitializeComponent();
        viewModel.IsSelectorMode = true;
        BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Returning early skips InitializeAsync when the page reappears only because a read-only
        // dialog closed.
        if (DialogStack.Instance.IsClosingReadOnlyDialog)
        {
            return;
        }

        if (BindingContext is SkillViewModel vm)
        {
            await vm.InitializeAsync();
        }
    }
}
