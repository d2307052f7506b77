/*
 * Hosts the archetype selector, binding the injected view model and initializing it whenever the
 * page appears, unless a read-only dialog is closing.
 */
namespace MordheimLedgerApp.Features.Library.WarriorArchetypes;

using MordheimLedgerApp.Components.Dialogs;

/// <summary>
/// Lightweight picker-style host for the warrior archetype multi-select dialog.
/// </summary>
public partial class WarriorArchetypeSelectorPage : ContentPage
{
    public WarriorArchetypeSelectorPage(WarriorArchetypeSelectorViewModel viewModel)
    {
        InitializeComponent();
        this.BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // When the page reappears because a read-only dialog closed, InitializeAsync is skipped.
        if (DialogStack.Instance.IsClosingReadOnlyDialog)
        {
            return;
        }

        if (this.BindingContext is WarriorArchetypeSelectorViewModel vm)
        {
            await vm.InitializeAsync();
        }
    }
}
