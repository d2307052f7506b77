/*
 * Lets the user pick warband archetypes: each archetype is wrapped in a row with an observable
 * selected flag, and the page puts its view model into selector mode and passes its own selection
 * mode on to it. Each time the page appears, it initialises the view model, unless a read-only
 * dialog is closing.
 */
using MordheimLedgerApp.Components.Dialogs;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.WarbandArchetypes;

/// <summary>
/// Lightweight row wrapper with IsSelected support for selector mode.
/// </summary>
public partial class WarbandArchetypeRow : ObservableObject, ILibraryRow<WarbandArchetype>
{
    public WarbandArchetype Item { get; }

    [ObservableProperty]
    private bool isSelected;

    public WarbandArchetypeRow(WarbandArchetype item)
    {
        Item = item;
    }
}

public partial class WarbandArchetypeSelectorPage : ContentPage
{
    public static readonly BindableProperty SelectionModeProperty =
        BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(WarbandArchetypeSelectorPage), SelectionMode.None, BindingMode.TwoWay);

    public SelectionMode SelectionMode
    {
        get => (SelectionMode)GetValue(SelectionModeProperty);
        set
        {
            SetValue(SelectionModeProperty, value);
            // The value reaches the view model only when one of this type is already the binding
            // context; otherwise only the page keeps it.
            if (BindingContext is WarbandArchetypeViewModel vm)
            {
                vm.SelectionMode = value;
            }
        }
    }

    public WarbandArchetypeSelectorPage(WarbandArchetypeViewModel viewModel)
    {
        InitializeComponent();
        viewModel.IsSelectorMode = true;
        this.BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Returning here skips reinitialising when the page reappears because a read-only dialog
        // on top of it is closing.
        if (DialogStack.Instance.IsClosingReadOnlyDialog)
        {
            return;
        }
        if (BindingContext is WarbandArchetypeViewModel vm)
        {
            await vm.InitializeAsync();
        }
    }
}
