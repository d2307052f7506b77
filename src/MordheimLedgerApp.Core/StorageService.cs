/*
 * Saves and loads the roster of warbands as JSON in the app's data folder, using DataStore's
 * serializer options. The roster records the current warband by id alongside the list.
 */
using System.Text.Json;
using MordheimLedgerApp.Core.Models;

namespace MordheimLedgerApp;

public static partial class StorageService
{
    private const string RosterFile = "warbands.json";

    /// <summary>Writes every warband, and which one is current, to the roster file.</summary>
    public static void Save() => Write(RosterFile, new Roster { Current = DataStore.Current?.Id, Warbands = DataStore.Warbands });

    internal static Roster LoadRoster()
    {
        var path = Path.Combine(DataFolder, RosterFile);
        // With no file yet, an empty roster is returned instead of an error.
        return File.Exists(path) ? JsonSerializer.Deserialize<Roster>(File.ReadAllText(path), DataStore.Json)! : new();
    }

    internal static void Write(string file, object content)
    {
        Directory.CreateDirectory(DataFolder);
        // Serialized by its runtime type, since content is only known as object. The folder is
        // created first so the write does not fail for lack of it.
        File.WriteAllText(Path.Combine(DataFolder, file), JsonSerializer.Serialize(content, content.GetType(), DataStore.Json));
    }

    internal sealed class Roster
    {
        public Guid? Current { get; set; }
        public List<Warband> Warbands { get; set; } = [];
    }
}
