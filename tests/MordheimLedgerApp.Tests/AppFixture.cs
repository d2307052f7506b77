using HeadlessHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MordheimLedgerApp.Tests;

/// <summary>Starts the app the way the host does, on a data folder of the test's own.</summary>
public abstract class AppTest : IDisposable
{
    private readonly string _data = Directory.CreateTempSubdirectory("ledger").FullName;

    protected AppTest()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", _data);
        // The language is the process's: a test that chose another must not pass it on.
        Localization.Strings.SetCulture(Localization.Strings.Cultures[0]);
    }

    protected static HeadlessApp Start()
    {
        var app = new HeadlessApp();
        app.Start();
        return app;
    }

    /// <summary>Starts the app past onboarding (settings stored) on a tab of the library.</summary>
    protected static HeadlessApp OpenLibrary(string tab)
    {
        if (StorageService.LoadSettings() is null)
            StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        var app = Start();
        app.Go("//library/" + tab);
        return app;
    }

    public void Dispose() => Directory.Delete(_data, true);
}
