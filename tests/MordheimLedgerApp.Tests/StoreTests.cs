/*
 * Checks DataStore and StorageService across restarts: the shipped library loads on first start,
 * saved library edits and the roster come back, and shipped entries the user has edited are listed
 * as conflicts when the stored record of what shipped no longer matches. Each choice on the
 * conflict screen settles one row, and the result is kept for later starts.
 */
using System.Text.Json.Nodes;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Tests;

public class StoreTests : AppTest
{
    [Fact]
    public void First_start_loads_the_shipped_library()
    {
        Start();
        Assert.True(DataStore.WarbandArchetypes.Count >= 2);
        Assert.NotEmpty(DataStore.HeroArchetypes);
        Assert.Empty(DataStore.Warbands);
        Assert.Empty(DataStore.Conflicts);
    }

    [Fact]
    public void Saved_library_and_roster_are_there_after_a_restart()
    {
        Start();
        // Both an edited shipped entry and a new one are saved, so both must come back after the
        // restart.
        DataStore.Skills[0].Name = "Edited";
        DataStore.Skills.Add(new Skill { Name = "Mine" });
        DataStore.SaveLibrary();
        DataStore.Current = new Warband { Name = "Reiklanders" };
        DataStore.Warbands.Add(DataStore.Current);
        StorageService.Save();

        Start();
        Assert.Equal("Edited", DataStore.Skills[0].Name);
        Assert.Contains(DataStore.Skills, s => s.Name == "Mine");
        Assert.Equal("Reiklanders", DataStore.Current?.Name);
        Assert.Empty(DataStore.Conflicts);
    }

    [Fact]
    public void A_changed_shipped_entry_under_an_edit_is_listed_and_each_choice_settles_its_row()
    {
        // Settings are stored first, so the start below shows the conflict screen and not
        // onboarding.
        StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        Start();
        var official = DataStore.Skills[0].Name;
        DataStore.Skills[0].Name = "Mine 1";
        DataStore.Skills[1].Name = "Mine 2";
        DataStore.SaveLibrary();
        // The shipped versions change after the user's edits.
        var path = Path.Combine(StorageService.DataFolder, "library.json");
        var file = JsonNode.Parse(File.ReadAllText(path))!;
        foreach (var key in file["Kept"]!.AsObject().Select(k => k.Key).ToList())
            file["Kept"]![key] = "older";
        File.WriteAllText(path, file.ToJsonString());

        var app = Start();
        var shown = app.Show();
        Assert.Contains("Mine 1", shown);
        Assert.Contains("Mine 2", shown);
        // Takes the shipped version for the first row, which replaces Mine 1.
        app.Tap(Strings.Get("ContentConflictTakeOfficial"));
        Assert.DoesNotContain("Mine 1", app.Show());
        // Keeps the user's version for the remaining row. The row leaves the list, but the skill
        // keeps the name Mine 2.
        app.Tap(Strings.Get("ContentConflictKeepMine"));
        Assert.DoesNotContain("Mine 2", app.Show());

        Start();
        // Neither choice leaves a conflict behind after another restart.
        Assert.Empty(DataStore.Conflicts);
        Assert.Equal(official, DataStore.Skills[0].Name);
        Assert.Equal("Mine 2", DataStore.Skills[1].Name);
    }
}
