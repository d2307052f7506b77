using System.Globalization;

namespace MordheimLedgerApp.Core.Locale;

/// <summary>The culture the warband detail page's texts use; null means the app's own.</summary>
public static class WarbandDetailLocalization
{
    public static CultureInfo? Current { get; set; }
}
