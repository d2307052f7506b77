using System.ComponentModel;
using System.Globalization;
using System.Text.Json;

namespace MordheimLedgerApp.Localization;

/// <summary>
/// The app's texts: one embedded table per language (Resources/Strings/xx.json, English the base) and
/// the current language. Bind to the indexer ("[Key]") to follow a change of language.
/// </summary>
public sealed class Strings : INotifyPropertyChanged
{
    private static readonly Dictionary<string, Dictionary<string, string>> Tables = typeof(Strings).Assembly
        .GetManifestResourceNames().Where(n => n.StartsWith("Strings.") && n.EndsWith(".json"))
        .ToDictionary(n => n[8..^5], n => JsonSerializer.Deserialize<Dictionary<string, string>>(
            typeof(Strings).Assembly.GetManifestResourceStream(n)!)!);

    public static Strings Instance { get; } = new();

    /// <summary>The cultures the app has texts for, English first.</summary>
    public static IReadOnlyList<CultureInfo> Cultures { get; } =
        [.. Tables.Keys.OrderBy(k => k != "en").ThenBy(k => k).Select(CultureInfo.GetCultureInfo)];

    /// <summary>The current language: the system's if there is a table for it, else English.</summary>
    public static CultureInfo Culture { get; private set; } =
        Cultures.FirstOrDefault(c => c.Name == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) ?? Cultures[0];

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>The text of <paramref name="key"/> in the current language.</summary>
    public string this[string key] => Get(key);

    /// <summary>Switches the language (and CurrentUICulture); bound texts update (an empty property name,
    /// since MAUI bindings ignore "Item[]").</summary>
    public static void SetCulture(CultureInfo culture)
    {
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = Culture = culture;
        Instance.PropertyChanged?.Invoke(Instance, new PropertyChangedEventArgs(string.Empty));
    }

    /// <summary>The text of <paramref name="key"/> in <paramref name="culture"/> (default: the current
    /// language), else in English, else the key itself.</summary>
    public static string Get(string key, CultureInfo? culture = null) =>
        Tables.TryGetValue((culture ?? Culture).TwoLetterISOLanguageName, out var t) && t.TryGetValue(key, out var s)
        || Tables["en"].TryGetValue(key, out s) ? s : key;
}
