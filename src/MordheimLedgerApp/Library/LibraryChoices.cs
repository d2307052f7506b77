using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Library;

/// <summary>What the library's lists and forms share: texts of values, filters and picking entries.</summary>
public static class LibraryChoices
{
    /// <summary>The "no filter" choice of a list's filter.</summary>
    public static string All => Strings.Get("LibFilterAll");

    /// <summary>The text of an enum value (key: type name and value name, e.g. InjuryCategoryHero).</summary>
    public static string Label(Enum value) => Strings.Get(value.GetType().Name + value);

    public static List<string> Labels<T>() where T : struct, Enum => [.. Enum.GetValues<T>().Select(v => Label(v))];

    public static T Parse<T>(string? label) where T : struct, Enum => Enum.GetValues<T>().FirstOrDefault(v => Label(v) == label);

    public static string Gold(int amount) => $"{amount} {Strings.Get("LibGoldCrownsAbbr")}";

    /// <summary>The header of a detail card's warband restriction; with none, any warband may.</summary>
    public static string RestrictedWarbandsHeader(List<WarbandArchetype> warbands) =>
        Strings.Get(warbands.Count > 0 ? "LibRestrictedToWarbandsPh" : "LibAnyWarband");

    /// <summary>The rows grouped by key, only the filter's group unless the filter is All.</summary>
    public static List<LibraryGroup<TRow>> Groups<TRow>(IEnumerable<TRow> rows, Func<TRow, string> key, string filter, bool showHeader = true) =>
        [.. rows.GroupBy(key).Where(g => filter == All || g.Key == filter).Select(g => new LibraryGroup<TRow>(g.Key, g, showHeader))];

    /// <summary>Offers the texts in an action sheet: the chosen index, or -1.</summary>
    public static async Task<int> ChooseAsync(string titleKey, IEnumerable<string> labels) =>
        await new ActionSheetDialog(new(Strings.Get(titleKey), Strings.Get("BtnCancel"), [.. labels.Select(l => new ActionSheetOption(l))])).ShowAsync();

    /// <summary>Offers All and the groups of a list's filter: the chosen text, or null.</summary>
    public static async Task<string?> FilterAsync(string titleKey, IEnumerable<string> labels)
    {
        List<string> choices = [All, .. labels];
        return await ChooseAsync(titleKey, choices) is var i and >= 0 ? choices[i] : null;
    }

    /// <summary>A movement typed as text (e.g. 4") into the M of a stat line; kept when it holds no number.</summary>
    public static void ApplyMovement(WarriorStats stats, string? text)
    {
        if (int.TryParse(new string([.. (text ?? "").Where(char.IsDigit)]), out var m))
            stats.M = m;
    }
}

/// <summary>A named group of a grouped library list.</summary>
public class LibraryGroup<TRow>(string name, IEnumerable<TRow> rows, bool showHeader = true) : ObservableCollection<TRow>(rows)
{
    public string Name => name;
    public bool ShowHeader => showHeader;
}

/// <summary>
/// A list of library entries of the entry being edited, as its form shows it; changes write through to
/// the entry's list. Pick offers the library's other entries; Drop and Open take a chip's entry, else the selected one.
/// </summary>
public partial class EntryList<T>(List<T> list, IEnumerable<T> library) : ObservableCollection<T>(list) where T : LibraryItem
{
    private readonly List<T> _list = list;

    public T? Selected { get; set; }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        base.OnCollectionChanged(e);
        _list.Clear();
        _list.AddRange(this);
    }

    [RelayCommand]
    private async Task Pick()
    {
        var offered = library.Except(this).ToList();
        if (await LibraryChoices.ChooseAsync("BtnAdd", offered.Select(e => e.Name)) is var i and >= 0)
            Add(offered[i]);
    }

    [RelayCommand]
    private void Drop(T? entry) => Remove((entry ?? Selected)!);

    [RelayCommand]
    private Task Open(T? entry) => (entry ?? Selected) is { } shown ? LibraryDetails.ShowAsync(shown) : Task.CompletedTask;
}
