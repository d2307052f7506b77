/*
 * Turns the injected dramatis persona view model into a single-pick selector and reinitialises it
 * whenever the page appears.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae;

public partial class DramatisPersonaSelectorPage : ContentPage
{
    public DramatisPersonaSelectorPage(DramatisPersonaViewModel viewModel)
    {
        InitializeComponent();
        viewModel.IsSelectorMode = true;
        viewModel.SelectionMode = Microsoft.Maui.Controls.SelectionMode.Single;
        BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // While a read-only dialog is closing, InitializeAsync is skipped, so the view model is
        // not reinitialised.
        if (DialogStack.Instance.IsClosingReadOnlyDialog) return;
        if (BindingContext is DramatisPersonaViewModel vm)
        {
            await vm.InitializeAsync();
        }
    }
}
