using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Services.Library;

namespace MordheimLedgerApp;

/// <summary>
/// The app's data: the content library and the warbands. The library is the shipped official
/// content (Data/official.json) with the user's entries laid over it by id; the user's file keeps
/// only what differs from the shipped content. A shipped entry whose user copy differs from it is
/// a conflict once the shipped version changes after the user's edit, until it is settled
/// (take official / keep mine). Nothing is read before Load().
/// </summary>
public static class DataStore
{
    private const string LibraryFile = "library.json";

    internal static readonly JsonSerializerOptions Json = new()
    {
        WriteIndented = true,
        IgnoreReadOnlyProperties = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter() },
    };

    private static LibraryContent official = new(), lib = new();
    private static Dictionary<string, string> kept = [];

    public static List<Warband> Warbands { get; private set; } = [];
    /// <summary>The warband the app shows.</summary>
    public static Warband? Current { get; set; }
    public static List<ContentConflict> Conflicts { get; private set; } = [];

    public static List<SpecialRule> SpecialRules => lib.SpecialRules;
    public static List<Skill> Skills => lib.Skills;
    public static List<Race> Races => lib.Races;
    public static List<RacialProfile> RacialProfiles => lib.RacialProfiles;
    public static List<EquipmentItem> EquipmentItems => lib.EquipmentItems;
    public static List<EquipmentList> EquipmentLists => lib.EquipmentLists;
    public static List<MagicSchool> MagicSchools => lib.MagicSchools;
    public static List<Injury> Injuries => lib.Injuries;
    public static List<Mutation> Mutations => lib.Mutations;
    public static List<WarriorArchetype> WarriorArchetypes => lib.WarriorArchetypes;
    public static List<WarbandArchetype> WarbandArchetypes => lib.WarbandArchetypes;
    public static List<HiredSword> HiredSwords => lib.HiredSwords;
    public static List<DramatisPersona> DramatisPersonae => lib.DramatisPersonae;
    public static List<ExplorationOutcome> ExplorationOutcomes => lib.ExplorationOutcomes;
    /// <summary>The warrior archetypes that are not henchmen.</summary>
    public static IEnumerable<WarriorArchetype> HeroArchetypes => lib.WarriorArchetypes.Where(a => a.Category != WarriorArchetype.Henchmen);

    /// <summary>(Re)loads the library, its conflicts and the warbands from the data folder.</summary>
    public static void Load()
    {
        official = Read<LibraryContent>(OfficialJson());
        lib = Read<LibraryContent>(OfficialJson());
        var path = Path.Combine(StorageService.DataFolder, LibraryFile);
        var user = File.Exists(path) ? Read<UserLibrary>(File.ReadAllText(path)) : new UserLibrary();
        kept = user.Kept;
        foreach (var (live, mine) in Lists(lib).Zip(Lists(user)))
        {
            foreach (LibraryItem item in mine)
                if (IndexOf(live, item) is var i and >= 0) live[i] = item; else live.Add(item);
            foreach (var gone in live.Cast<LibraryItem>().Where(x => user.Deleted.Contains(x.Key)).ToList())
                live.Remove(gone);
        }
        Link(lib);
        Conflicts = [.. from lists in Lists(official).Zip(Lists(lib))
                        from LibraryItem mine in lists.Second
                        let o = Twin(lists.First, mine)
                        where o != null && !Same(o, mine) && kept.GetValueOrDefault(mine.Key) != Hash(o)
                        select new ContentConflict(o, mine, [.. Diff(Node(o), Node(mine), "")])];
        var roster = StorageService.LoadRoster();
        Warbands = roster.Warbands;
        Link(Warbands);
        Current = Warbands.FirstOrDefault(w => w.Id == roster.Current) ?? Warbands.FirstOrDefault();
    }

    /// <summary>
    /// Writes the user's library file: every entry that is new or differs from the shipped one,
    /// and the shipped entries that were removed. Used after any library edit.
    /// </summary>
    public static void SaveLibrary()
    {
        var user = new UserLibrary { Kept = kept };
        foreach (var (live, off, mine) in Lists(lib).Zip(Lists(official), Lists(user)))
        {
            foreach (LibraryItem item in live)
            {
                var o = Twin(off, item);
                if (o is not null && Same(o, item))
                    continue;
                mine.Add(item);
                // The user's edit is made against this shipped version: only a later one conflicts.
                if (o is not null) kept.TryAdd(item.Key, Hash(o));
            }
            foreach (LibraryItem o in off)
                if (IndexOf(live, o) < 0) user.Deleted.Add(o.Key);
        }
        StorageService.Write(LibraryFile, user);
    }

    /// <summary>Settles a conflict with the shipped version: its values replace the user's in place.</summary>
    public static void TakeOfficial(ContentConflict conflict)
    {
        Apply(Copy(conflict.Official), conflict.Mine);
        kept.Remove(conflict.Mine.Key);
        Settle(conflict);
    }

    /// <summary>A detached copy of a library entry for an edit dialog; the stored one is untouched until Apply.</summary>
    public static T Copy<T>(T item) where T : LibraryItem
    {
        var copy = (T)Node(item).Deserialize(item.GetType(), Json)!;
        Link(copy);
        return copy;
    }

    /// <summary>A detached copy of a roster warrior for its edit dialog; the stored one is untouched until replaced.</summary>
    public static Warrior Copy(Warrior warrior)
    {
        var copy = JsonSerializer.SerializeToNode(warrior, Json).Deserialize<Warrior>(Json)!;
        Link(copy);
        return copy;
    }

    /// <summary>Writes the values of an edited copy onto the stored entry, so whatever refers to it sees them.</summary>
    public static void Apply(LibraryItem copy, LibraryItem stored)
    {
        foreach (var p in copy.GetType().GetProperties().Where(p => p.CanWrite && !p.IsDefined(typeof(JsonIgnoreAttribute))))
            p.SetValue(stored, p.GetValue(copy));
    }

    /// <summary>Settles a conflict with the user's version; it comes back only if the shipped one changes.</summary>
    public static void KeepMine(ContentConflict conflict)
    {
        kept[conflict.Mine.Key] = Hash(conflict.Official);
        Settle(conflict);
    }

    internal static string Words(string name) => Regex.Replace(name, "(?<=[a-z])[A-Z]", m => " " + m.Value.ToLowerInvariant());

    private static void Settle(ContentConflict conflict)
    {
        Conflicts.Remove(conflict);
        SaveLibrary();
    }

    private static string OfficialJson()
    {
        using var stream = typeof(DataStore).Assembly.GetManifestResourceStream("official.json")!;
        return new StreamReader(stream).ReadToEnd();
    }

    private static T Read<T>(string json) where T : LibraryContent
    {
        var content = JsonSerializer.Deserialize<T>(json, Json)!;
        foreach (var school in content.MagicSchools)
            foreach (var spell in school.Spells)
                spell.MagicSchool = school;
        return content;
    }

    private static IEnumerable<IList> Lists(LibraryContent content) =>
        typeof(LibraryContent).GetProperties().Select(p => (IList)p.GetValue(content)!);

    private static LibraryItem? Twin(IList list, LibraryItem item) => list.Cast<LibraryItem>().FirstOrDefault(x => x.Id == item.Id);

    private static int IndexOf(IList list, LibraryItem item)
    {
        for (var i = 0; i < list.Count; i++)
            if (((LibraryItem)list[i]!).Id == item.Id) return i;
        return -1;
    }

    /// <summary>Replaces the id stubs of [Ref] properties, anywhere below o, with the library's entries.</summary>
    private static void Link(object? o)
    {
        if (o is null or string || o.GetType().IsValueType) return;
        if (o is IEnumerable items)
        {
            foreach (var x in items) Link(x);
            return;
        }
        foreach (var p in o.GetType().GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
        {
            var v = p.GetValue(o);
            if (!p.IsDefined(typeof(RefAttribute))) Link(v);
            else if (v is LibraryItem item) p.SetValue(o, Find(item));
            else if (v is IList refs)
                for (var i = 0; i < refs.Count; i++) refs[i] = Find((LibraryItem)refs[i]!);
        }
    }

    private static LibraryItem Find(LibraryItem stub) =>
        Lists(lib).SelectMany(l => l.Cast<LibraryItem>()).FirstOrDefault(x => x.Key == stub.Key) ?? stub;

    private static JsonObject Node(LibraryItem item) => JsonSerializer.SerializeToNode(item, item.GetType(), Json)!.AsObject();

    private static bool Same(LibraryItem a, LibraryItem b) => JsonNode.DeepEquals(Node(a), Node(b));

    private static string Hash(LibraryItem item) =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Node(item).ToJsonString())))[..16];

    /// <summary>The differing fields; a differing stat line gives one row per stat.</summary>
    private static IEnumerable<ContentDifference> Diff(JsonObject a, JsonObject b, string prefix) =>
        a.Select(p => p.Key).Union(b.Select(p => p.Key))
            .Where(k => !JsonNode.DeepEquals(a[k], b[k]))
            .SelectMany(k => a[k] is JsonObject x && b[k] is JsonObject y
                ? Diff(x, y, prefix + k + " ")
                : [new ContentDifference(Words(prefix + k), Text(a[k]), Text(b[k]))]);

    private static string Text(JsonNode? node) => node switch
    {
        null => "",
        JsonArray list => string.Join(", ", list.Select(Text)),
        JsonObject fields => string.Join(" ", fields.Select(f => $"{f.Key} {Text(f.Value)}")),
        JsonValue value when value.TryGetValue(out string? s) => s,
        _ => node.ToJsonString(),
    };
}

/// <summary>A shipped library entry whose user copy differs from it, with the differing fields.</summary>
public sealed record ContentConflict(LibraryItem Official, LibraryItem Mine, IReadOnlyList<ContentDifference> Differences)
{
    public string Name => Mine.Name;
    public string TypeLabel => DataStore.Words(Mine.GetType().Name);
}

/// <summary>One differing field: its label, and the shipped and the user's values as text.</summary>
public sealed record ContentDifference(string Label, string Official, string Mine);

/// <summary>The content library as stored: one list per kind of entry.</summary>
internal class LibraryContent
{
    public List<SpecialRule> SpecialRules { get; set; } = [];
    public List<Skill> Skills { get; set; } = [];
    public List<Race> Races { get; set; } = [];
    public List<RacialProfile> RacialProfiles { get; set; } = [];
    public List<EquipmentItem> EquipmentItems { get; set; } = [];
    public List<EquipmentList> EquipmentLists { get; set; } = [];
    public List<MagicSchool> MagicSchools { get; set; } = [];
    public List<Injury> Injuries { get; set; } = [];
    public List<Mutation> Mutations { get; set; } = [];
    public List<WarriorArchetype> WarriorArchetypes { get; set; } = [];
    public List<WarbandArchetype> WarbandArchetypes { get; set; } = [];
    public List<HiredSword> HiredSwords { get; set; } = [];
    public List<DramatisPersona> DramatisPersonae { get; set; } = [];
    public List<ExplorationOutcome> ExplorationOutcomes { get; set; } = [];
}

/// <summary>
/// The user's library file: new and changed entries, the keys of removed shipped entries, and the
/// conflicts kept as "mine" with a hash of the shipped version they were settled against.
/// </summary>
internal sealed class UserLibrary : LibraryContent
{
    public List<string> Deleted { get; set; } = [];
    public Dictionary<string, string> Kept { get; set; } = [];
}
