/*
 * Drives the warband page for a seeded current warband: folding sections, treasury fields, warrior
 * edits, hostility, history notes, the stash, starting and ending a game, hiring, dismissing,
 * managing several warbands, and cancelled actions. Each test acts through numbered lines with
 * Tap, Type and Action, then restarts the app and checks what DataStore loaded back. Seeded stores
 * settings and the warband first, so every test opens on that warband's page.
 */
using System.Text.RegularExpressions;
using HeadlessHost;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Tests;

public class WarbandScreenTests : AppTest
{
    [Fact]
    public void The_current_warband_is_shown_in_folding_sections()
    {
        var app = Seeded();
        var shown = app.Show();
        Assert.Contains("== Reiklanders", shown);
        // "Dead (1)" counts Otto, the one dead warrior.
        foreach (var name in new[] { "Karl", "Ratcatchers", "× 3", "Scout", "Johann", "Dead (1)", "Otto", "[Leader]", "20 / 90" })
            Assert.Contains(name, shown);
        // Tapping the section header folds it, so the hero card goes away.
        app.Tap("Heroes (");
        Assert.DoesNotContain("Karl", app.Show());
    }

    [Fact]
    public void Treasury_wyrdstone_rating_and_note_are_kept()
    {
        var app = Seeded();
        Type(app, "entry Gold crowns", "150");
        Type(app, "entry Wyrdstone shards", "3");
        Type(app, "entry Rating", "99");
        Type(app, "editor", "Ambush at dusk");
        // The heading shows once a note is typed.
        Assert.Contains(Strings.Get("StartGameNextGameNoteHeading"), app.Show());

        Start();
        var warband = DataStore.Current!;
        Assert.Equal((150, 3, 99, "Ambush at dusk"), (warband.Treasury, warband.WyrdstoneShards, warband.Rating, warband.NextGameNote));
    }

    [Fact]
    public void The_pencil_edits_a_warrior_and_deletes_another()
    {
        var app = Seeded();
        // The first edit button sits on Karl's card, since Karl is the first warrior.
        Tap(app, "[\uF304]");
        Type(app, "entry", "Karl the Bold", below: "== dialog");
        Tap(app, "[Save]");
        Assert.Contains("Karl the Bold", app.Show());
        // below: "Ratcatchers" makes this the button on that card.
        Tap(app, "[\uF304]", below: "Ratcatchers");
        Tap(app, "[" + Strings.Get("ActionDelete") + "]", below: "== dialog");
        Assert.DoesNotContain("Ratcatchers", app.Show());

        Start();
        Assert.Equal(["Karl the Bold", "Scout", "Johann", "Otto"], DataStore.Current!.Warriors.Select(w => w.Name));
    }

    [Fact]
    public void A_dramatis_persona_is_marked_hostile_and_stays_so()
    {
        var app = Seeded();
        app.Tap(Strings.Get("WarriorNotHostile"));
        // The label changes as soon as it is tapped, and it is still shown after a restart.
        Assert.Contains(Strings.Get("WarriorHostile"), app.Show());

        Assert.Contains(Strings.Get("WarriorHostile"), Start().Show());
        Assert.True(DataStore.Current!.Warriors.Single(w => w.Name == "Johann").IsHostileThisBattle);
    }

    [Fact]
    public void A_dated_note_is_added_to_the_history()
    {
        var app = Seeded();
        Tap(app, "[" + Strings.Get("WarbandHistoryTab") + "]");
        Assert.DoesNotContain("Karl", app.Show());
        Tap(app, "[" + Strings.Get("HistoryAddNote") + "]");
        Type(app, "entry", "Found a wyrdstone cache", below: "== dialog");
        Tap(app, "[" + Strings.Get("ActionSave") + "]");
        Assert.Contains("Found a wyrdstone cache", app.Show());

        Start();
        // The note is stamped with today's date.
        Assert.Equal(DateTime.Today, DataStore.Current!.History.Single().Date.Date);
    }

    [Fact]
    public void A_stash_item_is_sold_and_the_other_given_to_a_warrior()
    {
        var app = Seeded();
        Tap(app, "[" + Strings.Get("WarbandInventory") + "]");
        Tap(app, "[" + Strings.Get("InventorySell") + "]");
        // Selling one of the two swords leaves one in the stash.
        Assert.Contains("x1", app.Show());
        Tap(app, "[" + Strings.Get("InventoryEquip") + "]");
        Tap(app, "[Karl]", below: Strings.Get("InventoryEquipTitle"));
        Tap(app, "[×]", below: "== dialog");
        // The stash button goes away once the stash is empty.
        Assert.DoesNotContain("[" + Strings.Get("WarbandInventory") + "]", app.Show());
        Assert.Contains("[Sword]", app.Show());

        Start();
        // The treasury of 100 rose to 105 with the sale.
        Assert.Equal(105, DataStore.Current!.Treasury);
        Assert.Empty(DataStore.Current.Inventory);
        Assert.Equal("Sword", DataStore.Current.Warriors[0].Equipment.Single().Name);
    }

    [Fact]
    public void A_started_game_lists_who_misses_it_and_then_offers_the_end_of_game()
    {
        var app = Seeded();
        Tap(app, "[" + Strings.Get("StartGameTitle") + "]");
        var shown = app.Show();
        // The sick group is listed with its 2 games to miss, and the persona with its hostility.
        Assert.Contains("Ratcatchers · " + string.Format(Strings.Get("WarriorSickGames"), 2), shown);
        Assert.Contains("Johann · " + Strings.Get("WarriorNotHostile"), shown);
        Tap(app, "[" + Strings.Get("StartGameConfirm") + "]");
        // After confirming, the page offers the end of game, and the started game is kept through
        // a restart.
        Assert.Contains("[" + Strings.Get("WarbandEndOfGame") + "]", app.Show());

        Start();
        Assert.True(DataStore.Current!.GameInProgress);
    }

    [Fact]
    public void A_chip_opens_its_library_details()
    {
        var app = Seeded();
        app.Tap("[Leader]");
        Assert.Contains(DataStore.SpecialRules.Single(r => r.Id == "leader").Description!, app.Show());
    }

    [Fact]
    public void Heroes_henchmen_and_a_hired_sword_are_hired_and_a_hero_added()
    {
        var app = Seeded();
        Action(app, "Karl", "WarriorActionHireHero");
        app.Tap("Champion");
        app.Tap(Strings.Get("LibConfirm"));
        Action(app, "Karl", "WarriorActionHireHenchmen");
        app.Tap("Marksman");
        app.Tap(Strings.Get("LibConfirm"));
        Action(app, "Karl", "WarriorActionHireHiredSword");
        app.Tap("Elf Ranger");
        app.Tap(Strings.Get("LibConfirm"));
        Tap(app, "[⋯]");
        Tap(app, "[" + Strings.Get("WarbandAddHero") + "]");
        Type(app, "entry", "Greta", below: "== dialog");
        Tap(app, "[" + Strings.Get("ActionSave") + "]");

        Start();
        var warband = DataStore.Current!;
        // Skip(5) passes the five seeded warriors, so only the three hires and the added hero are
        // left.
        Assert.Equal(["Champion", "Marksman", "Elf Ranger", "Greta"], warband.Warriors.Skip(5).Select(w => w.Name));
        // Each hire is paid in tap order: 35 for the champion, 25 for the marksman and 40 for the
        // hired sword. The added hero is free.
        Assert.Equal(100 - 35 - 25 - 40, warband.Treasury);
        // Index 7 is the hired sword, whose starting kit is copied onto it.
        Assert.Equal(DataStore.HiredSwords.Single(h => h.Name == "Elf Ranger").StartingEquipment.Select(e => e.Name), warband.Warriors[7].Equipment.Select(e => e.Name));
        Assert.Contains(warband.History, h => h.Text == string.Format(Strings.Get("HistoryHired"), "Marksman"));
    }

    [Fact]
    public void A_hired_dramatis_persona_turns_hostile_joins_the_game_and_is_offered_upkeep()
    {
        var app = Seeded();
        Action(app, "Karl", "WarriorActionHireDramatisPersona");
        app.Tap("Johann the Knife");
        app.Tap(Strings.Get("LibConfirm"));
        Assert.Contains("Johann the Knife", app.Show().Split("Dramatis Personae (")[1]);
        // His card follows the seeded Johann's (whose role also reads Johann the Knife).
        app.Tap(Regex.Matches(app.Show(), @"(\d+)\. " + Strings.Get("WarriorNotHostile")).Last().Groups[1].Value);
        Tap(app, "[" + Strings.Get("StartGameTitle") + "]");
        Assert.Contains("Johann the Knife · " + Strings.Get("WarriorHostile"), app.Show());
        Tap(app, "[" + Strings.Get("StartGameConfirm") + "]");
        Tap(app, "[" + Strings.Get("WarbandEndOfGame") + "]");
        EndOfGameUpkeepTests.To(app, "1. Dramatis personae");
        // The hired persona is offered in upkeep at 20 gc.
        Assert.Matches(@"\d+\. Johann the Knife\n\d+\. 20 gc", app.Show());

        Start();
        Assert.Equal(60, DataStore.Current!.Treasury);
        Assert.Equal(string.Format(Strings.Get("HistoryHired"), "Johann the Knife"), DataStore.Current.History.Single().Text);
    }

    [Fact]
    public void A_hero_henchmen_and_a_hired_sword_are_dismissed()
    {
        var app = Seeded();
        foreach (var name in new[] { "Karl", "Ratcatchers", "Scout" })
        {
            Action(app, name, "WarriorActionDismiss");
            Tap(app, "[" + Strings.Get("WarriorActionDismiss") + "]", below: "== dialog");
            // Only the page above the dialog is checked, because the dialog may still name the
            // warrior.
            Assert.DoesNotContain(name, app.Show().Split("== dialog")[0]);
        }

        Start();
        Assert.Equal(["Johann", "Otto"], DataStore.Current!.Warriors.Select(w => w.Name));
        // Each of the three dismissals adds one history entry.
        Assert.Equal(3, DataStore.Current.History.Count);
    }

    [Fact]
    public void A_warband_is_renamed_a_second_created_switched_to_and_deleted()
    {
        var app = Seeded();
        Tap(app, "[⋯]");
        Tap(app, "[" + Strings.Get("BtnRename") + "]");
        Type(app, "entry", "Marienburgers", below: "== dialog");
        Tap(app, "[" + Strings.Get("ActionSave") + "]", below: "== dialog");
        Assert.Contains("== Marienburgers", app.Show());

        Tap(app, "[" + Strings.Get("WarbandNew") + "]");
        app.Pick("picker", "Cult of the Possessed");
        Type(app, "entry Warband name", "Cultists");
        Tap(app, "[Next]");
        Tap(app, "[+]", below: "Magister");
        Tap(app, "[Next]");
        Tap(app, "[Next]");
        // The new Magister's unnamed entry gets a name.
        Type(app, "entry No Name", "Vlad");
        for (var i = 0; i < 3; i++)
            Tap(app, "[Next]");
        Tap(app, "[Save]");
        Assert.Contains("== Cultists", app.Show());

        Tap(app, "[" + Strings.Get("WarbandOpen") + "]");
        Tap(app, "[Marienburgers]", below: "== dialog");
        Assert.Contains("Karl", app.Show());
        Tap(app, "[" + Strings.Get("BtnDelete") + "]");
        Tap(app, "[" + Strings.Get("BtnDelete") + "]", below: "== dialog");
        // Deleting the open warband switches the page to the one that remains.
        Assert.Contains("== Cultists", app.Show());

        Start();
        Assert.Equal("Cultists", DataStore.Warbands.Single().Name);
        Assert.Equal("Vlad", DataStore.Current!.Warriors.Single().Name);
    }

    [Fact]
    public void An_edited_hero_archetype_is_saved_and_shown_on_its_card()
    {
        var app = Seeded();
        Action(app, "Karl", "WarriorActionEditArchetype");
        Type(app, "entry", "Mercenary Chief", below: "== dialog");
        // Matches the entry that shows "60" and replaces it with 70.
        Type(app, "entry : \"60\"", "70", below: "== dialog");
        Tap(app, "[" + Strings.Get("ActionSave") + "]", below: "== dialog");
        Assert.Contains("Mercenary Chief", app.Show());

        Start();
        Assert.Equal(("Mercenary Chief", 70), DataStore.WarriorArchetypes.Where(a => a.Id == "merc-captain").Select(a => (a.Name, a.Cost)).Single());
    }

    [Fact]
    public void Cancelled_actions_change_nothing_and_a_reappeared_page_opens_one_dialog_per_action()
    {
        var app = Seeded();
        Tap(app, "[⋯]");
        Tap(app, "[" + Strings.Get("WarbandAddHero") + "]");
        Tap(app, "[" + Strings.Get("ActionCancel") + "]", below: "== dialog");
        Action(app, "Karl", "WarriorActionDismiss");
        Tap(app, "[" + Strings.Get("ActionCancel") + "]", below: "== dialog");
        Action(app, "Karl", "WarriorActionHireDramatisPersona");
        app.Tap("(Cancel)");
        Action(app, "Karl", "WarriorActionDismiss");
        // Exactly one dialog section follows the page, so the reappeared page opens one dialog per
        // action.
        Assert.Single(app.Show().Split("== dialog").Skip(1));
        // After the cancelled add, dismiss and hire, the warband still has its five warriors and
        // 100 gc.
        Assert.Equal((5, 100), (DataStore.Current!.Warriors.Count, DataStore.Current.Treasury));
    }

    [Fact]
    public void With_no_warband_the_page_offers_only_to_create_one()
    {
        StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        var app = Start();
        Tap(app, "[⋯]");
        Tap(app, "[" + Strings.Get("BtnRename") + "]");
        var shown = app.Show();
        // With no warband stored, the menu offers only to create one: no gold entry and no hero
        // section.
        Assert.Contains("[" + Strings.Get("WarbandNew") + "]", shown);
        Assert.DoesNotContain(Strings.Get("AddGoldPh"), shown);
        Assert.DoesNotContain("Heroes (", shown);
    }

    /// <summary>
    /// The app on a stored, current warband: a captain, three sick henchmen, a hired sword, a dramatis
    /// persona and a dead henchman; 100 gc and two swords in the stash.
    /// </summary>
    private static HeadlessApp Seeded()
    {
        // Settings are stored before the first start, so the app opens past onboarding.
        StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        Start();
        // Of builds an unranked warrior with just a name, archetype id and kind.
        Warrior Of(string name, string archetype, WarriorKind kind) => new() { Name = name, ArchetypeId = archetype, Kind = kind };
        var warband = new Warband
        {
            Name = "Reiklanders", ArchetypeId = "reikland", Treasury = 100,
            Warriors = [Of("Karl", "merc-captain", WarriorKind.Hero), Of("Ratcatchers", "merc-warrior", WarriorKind.Henchman),
                Of("Scout", "halfling-scout", WarriorKind.HiredSword), Of("Johann", "johann", WarriorKind.DramatisPersona),
                Of("Otto", "merc-warrior", WarriorKind.Henchman)],
            Inventory = [new() { Item = DataStore.Copy(DataStore.EquipmentItems.Single(e => e.Id == "sword")), Quantity = 2 }],
        };
        (warband.Warriors[0].Experience, warband.Warriors[1].Count, warband.Warriors[1].GamesToMiss, warband.Warriors[4].Status) = (20, 3, 2, WarriorStatus.Dead);
        DataStore.Warbands.Add(DataStore.Current = warband);
        StorageService.Save();
        // Starting again after the save makes the page show the warband as loaded from storage.
        return Start();
    }

    /// <summary>Opens a card's actions and picks one.</summary>
    private static void Action(HeadlessApp app, string warrior, string key)
    {
        // below: warrior makes this the actions button on that warrior's card.
        Tap(app, "(" + Strings.Get("WarriorActions") + ")", below: warrior);
        Tap(app, "[" + Strings.Get(key) + "]", below: "== dialog");
    }

    private static void Tap(HeadlessApp app, string line, string below = "") => app.Tap(Find(app, line, below));

    private static void Type(HeadlessApp app, string line, string text, string below = "") => app.Type(Find(app, line, below), text);

    /// <summary>The number of the first line containing <paramref name="line"/> below the first one containing <paramref name="below"/>.</summary>
    private static string Find(HeadlessApp app, string line, string below)
    {
        var lines = app.Show().Split('\n').Select(l => l.Trim()).ToList();
        // A line that merely ends with the label also matches, for labels not shown as ". text".
        // An empty below starts the search at the first line.
        var match = lines.Skip(lines.FindIndex(l => l.Contains(below))).First(l => l.Contains(". " + line) || l.EndsWith(line));
        return match[..match.IndexOf('.')];
    }
}
