using System.Globalization;
using MordheimLedgerApp.Components.PalettePicker;
using MordheimLedgerApp.Features.Onboarding;
using MordheimLedgerApp.Features.Settings.ContentConflicts;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp;

public partial class App : Application
{
    private readonly IServiceProvider _services;

    /// <summary>The app's services, for the pages and view models that the Shell creates.</summary>
    public static IServiceProvider Services { get; private set; } = null!;

    public App(IServiceProvider services)
    {
        InitializeComponent();
        _services = Services = services;
        DataStore.Load();
    }

    /// <summary>No stored settings: onboarding first; else the stored palette and language, and the Shell.</summary>
    protected override Window CreateWindow(IActivationState? activationState)
    {
        if (StorageService.LoadSettings() is not { } settings)
            return new Window(_services.GetRequiredService<OnboardingPage>());
        Palette.Find(settings.Palette).Apply();
        Strings.SetCulture(CultureInfo.GetCultureInfo(settings.Language));
        if (DataStore.Conflicts.Count > 0)
            Dispatcher.Dispatch(() => _ = new ContentConflictsDialog(new()).ShowAsync());
        return new Window(new AppShell());
    }
}
