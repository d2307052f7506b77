/*
 * Binds an injected view model to the page and initializes it on each appearance, except while a
 * read-only dialog is closing; a row type pairs one magic school with an observable selection
 * flag.
 */
using MordheimLedgerApp.Components.Dialogs;
using CommunityToolkit.Mvvm.ComponentModel;

namespace MordheimLedgerApp.Features.Library.MagicSchools;

public partial class MagicSchoolListPage : ContentPage
{
    public MagicSchoolListPage(MagicSchoolViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Returning early avoids re-initializing the view model when the page reappears only
        // because a read-only dialog closed.
        if (DialogStack.Instance.IsClosingReadOnlyDialog)
        {
            return;
        }

        if (BindingContext is MagicSchoolViewModel viewModel)
        {
            await viewModel.InitializeAsync();
        }
    }
}

public partial class MagicSchoolRow : ObservableObject, ILibraryRow<MordheimLedgerApp.Core.Models.Library.MagicSchool>
{
    public MordheimLedgerApp.Core.Models.Library.MagicSchool Item { get; }

    [ObservableProperty]
    private bool isSelected;

    public MagicSchoolRow(MordheimLedgerApp.Core.Models.Library.MagicSchool item)
    {
        Item = item;
    }
}
