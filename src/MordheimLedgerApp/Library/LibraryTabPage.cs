using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library;

/// <summary>A tab of the Shell's library section: one library view over its list view model.</summary>
public class LibraryTabPage : ContentPage
{
    private readonly ILibraryList _list;

    public LibraryTabPage(View view, ILibraryList list)
    {
        _list = list;
        BindingContext = list;
        Content = view;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // A read-only dialog's dismissal makes the page appear again: the rows stay as they are.
        if (!DialogStack.Instance.IsClosingReadOnlyDialog)
            await _list.InitializeAsync();
    }
}

/// <summary>What a library tab needs of its list view model.</summary>
public interface ILibraryList
{
    Task InitializeAsync();
}
