/*
 * Builds the page's compiled XAML layout and binds it to a view model passed in through the
 * constructor.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using MordheimLedgerApp.Extensions;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Components.PickerSelectorLayout;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SellEquipmentSelectorPage : ContentPage
{
    public SellEquipmentSelectorPage(SellEquipmentSelectorViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent, so the context reaches the created XAML elements and
        // their bindings resolve against this view model.
        BindingContext = viewModel;
    }
}
