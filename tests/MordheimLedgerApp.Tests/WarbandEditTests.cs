/*
 * Drives the warband create and edit dialogs and the warrior edit dialog on a headless app,
 * reading their numbered lines with Find. Creating spends the treasury on recruits and kit, names
 * heroes, shows a rating recap and stores the result. Editing works on a draft, so Cancel leaves
 * the warband as it was. The last test runs the view model's commands directly to check recruit
 * limits, split groups and the treasury of an existing warband.
 */
using HeadlessHost;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Tests;

public class WarbandEditTests : AppTest
{
    [Fact]
    public void Create_a_warband_with_kit_within_the_treasury_names_and_recap()
    {
        var app = Started();
        var saved = new WarbandEditDialog(new WarbandEditDialogViewModel()).ShowAsync();
        app.Show();
        app.Pick("picker", "Reikland Mercenaries");
        Type(app, "entry Warband name", "Reiklanders");
        Tap(app, "[Next]");
        // Find looks below the label, so this taps the add button under that archetype's row.
        Tap(app, "[+]", "Mercenary Captain");
        Tap(app, "[+]", "Champion (35 gc)");
        for (var i = 0; i < 3; i++)
            Tap(app, "[+]", "Warrior (25 gc)");
        // Splits the group of three warriors into two and one.
        Tap(app, "[SPLIT]");
        // Removes the one-warrior group, and the next tap makes the first group three again.
        Tap(app, "[REMOVE]", "x1");
        Tap(app, "[+]", "Warrior (25 gc)");
        Tap(app, "[EQUIPMENT]", "Mercenary Captain");
        Tap(app, "[Sword (10 gc)]");
        Tap(app, "[Next]");
        // Adds equipment to the group of three, so each item costs three times its price.
        Tap(app, "[+]", "× 3");
        Tap(app, "[Handgun (35 gc)]");
        for (var i = 0; i < 2; i++)
        {
            Tap(app, "[+]", "× 3");
            Tap(app, "[Heavy armour (50 gc)]");
        }
        // The spend is 60 + 35 + 3 × 25 + 10 = 180, plus 3 × 35 for handguns and 2 × 3 × 50 for
        // heavy armour, which makes 585 against 500, or 85 over.
        Assert.Contains(string.Format(Strings.Get("WarbandsOverTreasury"), 85), app.Show());
        Assert.Contains("[Next] (disabled)", app.Show());
        Tap(app, "[×]", "[Heavy armour]");
        // Removing one heavy armour takes 150 off, leaving 500 − 435 = 65.
        Assert.Contains(string.Format(Strings.Get("WarbandsTreasuryLeft"), 65), app.Show());
        Tap(app, "[Next]");
        Tap(app, "[Next]");
        Assert.Contains(Strings.Get("WarbandsNamesRequired"), app.Show());
        // The naming step shows no equipment buttons.
        Assert.DoesNotContain("[EQUIPMENT]", app.Show());
        // Each typed name fills the first empty hero name, so the same Find then reaches the next
        // empty one.
        Type(app, "entry No Name: \"\"", "Karl");
        Type(app, "entry No Name: \"\"", "Otto");
        Tap(app, "[Next]");
        Tap(app, "[Next]");
        Tap(app, "[Next]");
        Assert.Contains(string.Format(Strings.Get("WarbandsRating"), 5 + 20 + 5 + 8 + 3 * 5), app.Show());
        Tap(app, "[Save]");
        Assert.True(saved.Result);

        Start();
        var warband = DataStore.Current!;
        Assert.Equal("Reiklanders", warband.Name);
        Assert.Equal(65, warband.Treasury);
        // The henchman group keeps its archetype's name, Warrior.
        Assert.Equal(["Karl", "Otto", "Warrior"], warband.Warriors.Select(w => w.Name));
        Assert.Equal("Sword", warband.Warriors[0].Equipment.Single().Name);
        Assert.Equal(3, warband.Warriors[2].Count);
        Assert.Equal(["Handgun", "Heavy armour"], warband.Warriors[2].Equipment.Select(e => e.Name));
    }

    [Fact]
    public void Editing_a_warband_keeps_it_unchanged_on_cancel_and_stores_it_on_save()
    {
        var app = Started();
        var warband = Seed();
        var cancelled = new WarbandEditDialog(new WarbandEditDialogViewModel(warband)).ShowAsync();
        Type(app, "entry Warband name", "Renamed");
        Tap(app, "[+]", "Champion (35 gc)");
        Tap(app, "[Cancel]");
        Assert.False(cancelled.Result);
        // The cancelled name change and recruit were made on a draft, not on the warband.
        Assert.Equal(("Reiklanders", 3, 100), (warband.Name, warband.Warriors.Count, warband.Treasury));

        var saved = new WarbandEditDialog(new WarbandEditDialogViewModel(warband)).ShowAsync();
        Tap(app, "[+]", "Champion (35 gc)");
        Type(app, "entry No Name: \"\"", "Otto");
        Tap(app, "[SPLIT]");
        Tap(app, "[Save]");
        Assert.True(saved.Result);
        Start();
        // The new champion is placed among the heroes after Karl, ahead of the henchmen.
        Assert.Equal(["Karl", "Otto", "Ratcatcher", "Ratcatcher", "Hans"], DataStore.Current!.Warriors.Select(w => w.Name));
        // The split of five gives groups of three and two, and both keep the group's experience of
        // 4.
        Assert.Equal([(3, 4), (2, 4)], DataStore.Current.Warriors.Where(w => w.Name == "Ratcatcher").Select(w => (w.Count, w.Experience)));
        // Only the new champion is paid for: 100 − 35 = 65.
        Assert.Equal(65, DataStore.Current.Treasury);
        Assert.Equal(40 + 5 + 8, DataStore.Current.Rating);
    }

    [Fact]
    public void A_spellcaster_rolls_a_spell_rerolls_and_accepts_it()
    {
        var app = Started();
        var vm = new WarbandEditDialogViewModel();
        _ = new WarbandEditDialog(vm).ShowAsync();
        app.Show();
        app.Pick("picker", "Cult of the Possessed");
        Type(app, "entry Warband name", "Cult");
        Tap(app, "[Next]");
        Tap(app, "[+]", "Magister");
        Tap(app, "[Next]");
        Tap(app, "[Spells]");
        Tap(app, "[" + Strings.Get("WarbandsRollSpell") + "]");
        // Typed roll 9 finds no spell, so the save label is shown disabled.
        Type(app, "editor", "9");
        Assert.Contains(Strings.Get("SpellRollNoSpell"), app.Show());
        Assert.Contains("[Mentés] (disabled)", app.Show());
        Type(app, "editor", "3");
        // Roll 3 gives Dark Blood. The labels are matched literally here, while other labels come
        // from Strings.Get.
        Assert.Contains("Dark Blood", app.Show());
        Tap(app, "[Újradobás]");
        Tap(app, "[Mentés]");
        // After the reroll the spell can be any chaos ritual, so the test only checks which school
        // it came from.
        var spell = vm.RecruitedRows[0].NameSlots[0].Spells.Single().Name;
        Assert.Contains(spell, DataStore.MagicSchools.Single(s => s.Id == "chaos-rituals").Spells.Select(s => s.Name));
        Assert.Contains($"[{spell}]", app.Show());
        for (var i = 0; i < 2; i++)
        {
            Tap(app, "[" + Strings.Get("WarbandsRollSpell") + "]");
            Type(app, "editor", "3");
            Tap(app, "[Mentés]");
        }
        // Two more saved rolls of 3 leave Dark Blood once on the hero, not two or three times.
        Assert.Single(vm.RecruitedRows[0].NameSlots[0].Spells, s => s.Name == "Dark Blood");
    }

    [Fact]
    public void A_warriors_edited_profile_is_saved_and_a_deleted_warrior_is_gone()
    {
        var app = Started();
        var warband = Seed();
        var edited = new WarriorEditDialog(new WarriorEditDialogViewModel(warband, warband.Warriors[0])).ShowAsync();
        // below: "WS" picks the entry under the WS label.
        Type(app, "entry", "5", below: "WS");
        Tap(app, "[Save]");
        Assert.True(edited.Result);

        var deleted = new WarriorEditDialog(new WarriorEditDialogViewModel(warband, warband.Warriors[1])).ShowAsync();
        Tap(app, "[" + Strings.Get("ActionDelete") + "]");
        Assert.True(deleted.Result);
        Start();
        Assert.Equal(["Karl", "Hans"], DataStore.Current!.Warriors.Select(w => w.Name));
        // The edit is stored as the warrior's weapon skill.
        Assert.Equal(5, DataStore.Current.Warriors[0].WeaponSkill);
    }

    [Fact]
    public void A_type_keeps_to_its_limit_a_split_group_keeps_its_kit_and_an_existing_warband_pays_nothing()
    {
        Start();
        var vm = new WarbandEditDialogViewModel { Archetype = DataStore.WarbandArchetypes.Single(a => a.Id == "reikland"), Name = "R" };
        // RecruitedRows follow the archetype's row order: 0 is the captain and 3 is the plain
        // warriors.
        var (captain, warriors) = (vm.RecruitedRows[0], vm.RecruitedRows[3]);
        vm.IncrementRecruitCommand.Execute(captain);
        // The second increment is ignored, because the captain stays at its limit of 1.
        vm.IncrementRecruitCommand.Execute(captain);
        for (var i = 0; i < 3; i++)
            vm.IncrementRecruitCommand.Execute(warriors);
        warriors.HenchmanGroupDrafts[0].Equipment.Add(new() { Item = DataStore.EquipmentItems.Single(e => e.Id == "sword") });
        vm.SplitHenchmanGroupDraftCommand.Execute(warriors.HenchmanGroupDrafts[0]);
        Assert.Equal(1, captain.Count);
        Assert.Equal([2, 1], warriors.HenchmanGroupDrafts.Select(g => g.Count));
        // The split copies the group's kit to the new group of one.
        Assert.Equal("Sword", warriors.HenchmanGroupDrafts[1].EquipmentSummary);
        vm.RemoveEquipmentCommand.Execute(warriors.HenchmanGroupDrafts[1].Equipment[0]);
        // Removing the copy's sword leaves the original group's sword in place.
        Assert.Equal(("Sword", ""), (warriors.HenchmanGroupDrafts[0].EquipmentSummary, warriors.HenchmanGroupDrafts[1].EquipmentSummary));
        // One captain (60), three warriors (3 × 25) and a sword on the group of two (2 × 10) are
        // taken from 500.
        Assert.Equal(500 - 60 - 3 * 25 - 2 * 10, vm.RemainingTreasury);
        vm.IsExistingWarband = true;
        // For an existing warband, recruits cost nothing, so the whole 500 remains.
        Assert.Equal(500, vm.RemainingTreasury);
    }

    private static HeadlessApp Started()
    {
        var app = Start();
        app.Show();
        // The first start shows onboarding. Picking a palette and starting opens the shell.
        app.Tap("Crimson");
        Tap(app, "[" + Strings.Get("OnboardingStart") + "]");
        return app;
    }

    /// <summary>A stored, current warband: a captain, five henchmen and a dead champion.</summary>
    private static Warband Seed()
    {
        var warband = new Warband
        {
            Name = "Reiklanders", ArchetypeId = "reikland", Treasury = 100, Rating = 40,
            Warriors = [new() { Name = "Karl", ArchetypeId = "merc-captain", Kind = WarriorKind.Hero, Stats = new() { WS = 4 } },
                new() { Name = "Ratcatcher", ArchetypeId = "merc-warrior", Kind = WarriorKind.Henchman, Count = 5, Experience = 4 },
                new() { Name = "Hans", ArchetypeId = "merc-champion", Kind = WarriorKind.Hero, Status = WarriorStatus.Dead }],
        };
        // The warband is stored before any dialog opens, so a later Start reads it back.
        DataStore.Warbands.Add(DataStore.Current = warband);
        StorageService.Save();
        return warband;
    }

    /// <summary>Taps the first line shown as <paramref name="line"/> below the first line that contains <paramref name="below"/>.</summary>
    private static void Tap(HeadlessApp app, string line, string below = "") => app.Tap(Find(app, line, below));

    /// <summary>
    /// Type finds its target the same way as Tap.
    /// </summary>
    private static void Type(HeadlessApp app, string line, string text, string below = "") => app.Type(Find(app, line, below), text);

    private static string Find(HeadlessApp app, string line, string below)
    {
        var lines = app.Show().Split('\n').Select(l => l.Trim()).ToList();
        // With an empty below, Contains matches the first line, so the search starts at the top.
        // It takes the first line at or after that point showing ". " plus the text, and returns
        // the number before its first dot.
        var match = lines.Skip(lines.FindIndex(l => l.Contains(below))).First(l => l.Contains(". " + line));
        return match[..match.IndexOf('.')];
    }
}
