using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        // Library part A tabs

        // Library part B tabs

    }

    /// <summary>Adds a tab to the library section: the view over its list view model from the app's services.</summary>
    private void AddLibraryTab<TView, TList>(string titleKey, string route) where TView : View, new() where TList : ILibraryList =>
        LibrarySection.Items.Add(new ShellContent
        {
            Title = Strings.Get(titleKey),
            Route = route,
            ContentTemplate = new DataTemplate(() => new LibraryTabPage(new TView(), App.Services.GetRequiredService<TList>())),
        });
}
