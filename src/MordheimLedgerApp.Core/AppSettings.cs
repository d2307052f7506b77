using System.Text.Json;

namespace MordheimLedgerApp;

/// <summary>
/// The choices made at onboarding (palette and language), kept in the app's own settings file in
/// the data folder. No stored settings means onboarding has not been done.
/// </summary>
public class AppSettings
{
    public string Palette { get; set; } = "";
    public string Language { get; set; } = "";
}

public static partial class StorageService
{
    private const string SettingsFile = "settings.json";

    /// <summary>The folder every JSON file of the store lives in.</summary>
    public static string DataFolder =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "MordheimLedger");

    public static AppSettings? LoadSettings()
    {
        var path = Path.Combine(DataFolder, SettingsFile);
        return File.Exists(path) ? JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(path)) : null;
    }

    public static void SaveSettings(AppSettings settings) => Write(SettingsFile, settings);
}
