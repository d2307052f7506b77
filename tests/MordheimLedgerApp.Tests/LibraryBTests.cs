/*
 * Drives the library pages through a headless app: each test opens a page, taps and types on
 * numbered lines of the rendered text, then reopens the page and checks what DataStore holds. Near
 * turns a label into the number of a line near it, and Dialog keeps only the text after the last
 * dialog marker. Some tests build view models or selector pages themselves and watch their events
 * or task results while the same app renders them.
 */
using HeadlessHost;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.Skills;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

namespace MordheimLedgerApp.Tests;

/// <summary>Library part B: races, racial profiles, skills, special rules, warband and warrior archetypes, selectors.</summary>
public class LibraryBTests : AppTest
{
    /// <summary>The number of the line <paramref name="offset"/> lines after the last one showing exactly <paramref name="text"/>.</summary>
    private static string Near(HeadlessApp app, string text, int offset = 1)
    {
        // Show renders the screen as numbered lines of the form "N. text"; the number before the
        // first dot is what Tap, Type, Pick and Toggle accept.
        var lines = app.Show().Split('\n');
        // The last match is taken, so a line in an open dialog beats the same text on the page
        // beneath, because Show puts dialog text after the "== dialog" marker. Offset 0 is the
        // match itself, and -1 is the line above it.
        return lines[Array.FindLastIndex(lines, l => l.TrimStart().EndsWith(". " + text)) + offset].TrimStart().Split('.')[0];
    }

    /// <summary>
    /// Split(...).Last() keeps only the topmost dialog. If no dialog is open, it returns the whole
    /// screen.
    /// </summary>
    private static string Dialog(HeadlessApp app) => app.Show().Split("== dialog").Last();

    [Fact]
    public void Warband_archetypes_filter_by_grade_and_details_open_nested_details()
    {
        var app = OpenLibrary("warband-archetypes");
        app.Tap("[All]");
        app.Tap("[Official]");
        // After these filter taps, no numbered line reads Official, but Reikland Mercenaries is
        // still listed for the next tap.
        Assert.DoesNotContain(". Official", app.Show());
        app.Tap(Near(app, "Reikland Mercenaries"));
        app.Tap("[Warriors]");
        app.Tap("[Mercenary Captain]");
        Assert.Contains("Mercenary equipment", Dialog(app));
    }

    [Fact]
    public void Races_and_racial_profiles_are_managed_from_the_warband_archetypes()
    {
        var app = OpenLibrary("warband-archetypes");
        app.Tap("(Races)");
        app.Tap("(Add)");
        app.Type("entry", "Skaven");
        app.Tap("[Save]");
        // The row to tap sits one line above the line that shows the name.
        app.Tap(Near(app, "Skaven", -1));
        app.Tap("(Rename)");
        app.Type("entry", "Clan Eshin");
        app.Tap("[Save]");
        app.Tap(Near(app, "Ogre", -1));
        app.Tap("(Delete)");
        app.Back();
        app.Tap("(Racial profiles)");
        app.Tap("(Add)");
        app.Type("entry", "Skaven");
        // The entry follows its stat label. "5\"" is typed with an inch mark, but M is later
        // checked as the plain number 5.
        app.Type(Near(app, "M", 1), "5\"");
        app.Type(Near(app, "WS", 1), "6");
        app.Tap("[Save]");
        app.Tap(Near(app, "Skaven"));
        Assert.Contains("5", Dialog(app));

        // The store is checked only after the page is opened again, so the changes have to outlast
        // the page that made them.
        OpenLibrary("warband-archetypes");
        Assert.Contains(DataStore.Races, r => r.Name == "Clan Eshin");
        Assert.DoesNotContain(DataStore.Races, r => r.Name is "Skaven" or "Ogre");
        Assert.Equal((5, 6), DataStore.RacialProfiles.Where(p => p.Name == "Skaven").Select(p => (p.Stats.M, p.Stats.WS)).Single());
    }

    [Fact]
    public void Skill_is_added_grouped_by_category_edited_deleted_and_kept()
    {
        var app = OpenLibrary("skills");
        app.Tap("(Add)");
        app.Tap("[Save]");
        Assert.Contains("A name is required.", Dialog(app));
        app.Type("entry", "Ambush");
        app.Pick("picker", "Speed");
        app.Tap("[Save]");
        var shown = app.Show();
        // The category header comes before the new skill, so Ambush is listed under Speed.
        Assert.True(shown.IndexOf(". Speed") < shown.IndexOf("Ambush"));
        app.Tap(Near(app, "Ambush", -1));
        app.Tap("(Rename)");
        app.Type("editor", "Hides well.");
        app.Tap("[Save]");
        app.Tap(Near(app, "Ambush"));
        Assert.Contains("Hides well.", Dialog(app));
        // Closes the details dialog so the list is reachable again.
        app.Tap("[×]");
        app.Tap(Near(app, "Haggle", -1));
        app.Tap("(Delete)");

        OpenLibrary("skills");
        Assert.Equal((SkillCategory.Speed, "Hides well."), DataStore.Skills.Where(s => s.Name == "Ambush").Select(s => (s.Category, s.Description)).Single());
        Assert.DoesNotContain(DataStore.Skills, s => s.Name == "Haggle");
    }

    [Fact]
    public void Special_rule_is_added_edited_deleted_and_kept()
    {
        var app = OpenLibrary("special-rules");
        app.Tap("(Add)");
        app.Type("entry", "Ambusher");
        app.Tap("[Save]");
        app.Tap(Near(app, "Ambusher", -1));
        app.Tap("(Rename)");
        app.Type("entry", "Ambushers");
        app.Tap("[Save]");
        app.Tap(Near(app, "Leader", -1));
        app.Tap("(Delete)");

        Assert.Contains("Ambushers", OpenLibrary("special-rules").Show());
        Assert.DoesNotContain(DataStore.SpecialRules, r => r.Name is "Ambusher" or "Leader");
    }

    [Fact]
    public void Warband_archetype_is_created_step_by_step_and_edited_in_tabs()
    {
        var app = OpenLibrary("warband-archetypes");
        app.Tap("(Add)");
        app.Pick(Near(app, "Grade"), "Grade 1a");
        app.Pick(Near(app, "Race"), "Elf");
        app.Tap("[Next]");
        app.Tap("[Next]");
        app.Tap("[Next]");
        app.Tap("[Next]");
        app.Tap("[Save]");
        // A name is still required after four steps, so Save on the first step is refused.
        Assert.Contains("A name is required.", Dialog(app));
        app.Type(Near(app, "Name"), "Shadow Warriors");
        app.Tap("[Next]");
        app.Tap("[+]");
        app.Tap("[Leader]");
        // The leader rule was picked on the second step of five.
        Assert.Contains("2 / 5", Dialog(app));
        // Steps 2, 3 and 4 each move forward once, which reaches the last step, where Save
        // applies.
        for (var step = 2; step < 5; step++)
            app.Tap("[Next]");
        app.Tap("[Save]");
        var shown = app.Show();
        Assert.True(shown.IndexOf("Grade 1a") < shown.IndexOf("Shadow Warriors"));
        app.Tap(Near(app, "Shadow Warriors", -1));
        app.Tap("(Rename)");
        app.Tap("[Rules]");
        // Removes the rule picked during creation, so the stored archetype ends with no special
        // rules.
        app.Tap("[×]");
        app.Tap("[Save]");

        OpenLibrary("warband-archetypes");
        var made = DataStore.WarbandArchetypes.Single(a => a.Name == "Shadow Warriors");
        Assert.Equal(("Elf", 0), (made.Race?.Name, made.SpecialRules.Count));
    }

    [Fact]
    public void Warrior_archetype_is_added_and_edited_in_the_warband_archetype_editor()
    {
        var app = OpenLibrary("warband-archetypes");
        app.Tap(Near(app, "Reikland Mercenaries", -1));
        app.Tap("(Rename)");
        app.Tap("[Warriors]");
        app.Tap("[+]");
        app.Type(Near(app, "Name"), "Ogre Bodyguard");
        app.Type(Near(app, "Cost"), "80");
        app.Tap("[Profile]");
        app.Type(Near(app, "Movement"), "6");
        // Offset 0 taps the last Save line, which belongs to the nested warrior dialog and not the
        // warband editor under it.
        app.Tap(Near(app, "[Save]", 0));
        app.Tap("[Champion]");
        app.Type(Near(app, "Cost"), "40");
        app.Tap("[Profile]");
        // Toggling both flags turns the champion into a henchman, as the store check below shows.
        app.Toggle(Near(app, "Leader", -1));
        app.Toggle(Near(app, "Hero", -1));
        app.Tap(Near(app, "[Save]", 0));
        Assert.Contains("[Ogre Bodyguard]", Dialog(app));
        app.Tap("[Save]");

        OpenLibrary("warband-archetypes");
        var reikland = DataStore.WarbandArchetypes.Single(a => a.Id == "reikland");
        // The new warrior gets the owning archetype's name as WarbandName.
        Assert.Equal((80, 6, "Reikland Mercenaries"), reikland.Warriors.Where(w => w.Name == "Ogre Bodyguard").Select(w => (w.Cost, w.Stats.M, w.WarbandName)).Single());
        Assert.Equal((40, WarriorArchetype.Henchmen), DataStore.WarriorArchetypes.Where(w => w.Id == "merc-champion").Select(w => (w.Cost, w.Category)).Single());
    }

    [Fact]
    public void Selectors_hand_the_picked_entries_back_to_the_form_that_asked()
    {
        var app = OpenLibrary("skills");
        app.Tap("(Add)");
        app.Type("entry", "Ambush");
        app.Tap("[+]");
        app.Tap(Near(app, "Reikland Mercenaries", -1));
        // Cancelling the selector hands nothing back, so the form shows no picked warband.
        app.Tap("(Cancel)");
        Assert.DoesNotContain("[Reikland Mercenaries]", Dialog(app));
        app.Tap("[+]");
        app.Tap(Near(app, "Reikland Mercenaries", -1));
        app.Tap(Near(app, "Cult of the Possessed", -1));
        app.Tap("(Confirm)");
        // Taps the line after "Only for" to open the warrior selector for that field.
        app.Tap(Near(app, "Only for"));
        app.Tap(Near(app, "Champion", -1));
        app.Tap(Near(app, "Youngblood", -1));
        app.Tap("(Confirm)");
        // Keeps only the text after the "Only for" label, so the chips are looked for in that
        // field alone.
        var warriors = Dialog(app).Split(". Only for\n")[1];
        Assert.True(warriors.Contains("[Champion]") && warriors.Contains("[Youngblood]"));

        // PickAsync is driven by hand here. Its task finishes when the selector is confirmed or
        // cancelled.
        var selector = new SkillViewModel();
        var picked = LibraryEntries.PickAsync(new SkillSelectorPage(selector), selector.Selection);
        app.Tap(Near(app, "Dodge", -1));
        app.Tap(Near(app, "Haggle", -1));
        app.Tap("(Confirm)");
        // The expected order is not the order of the taps, so the result follows the selector's
        // list.
        Assert.Equal(["Haggle", "Dodge"], picked.Result.Select(s => s.Name));

        selector = new SkillViewModel();
        picked = LibraryEntries.PickAsync(new SkillSelectorPage(selector), selector.Selection);
        app.Tap(Near(app, "Dodge", -1));
        app.Tap("(Cancel)");
        Assert.Empty(picked.Result);

        // Saves the skill form that stayed open beneath the selectors.
        app.Tap("[Save]");
        app = OpenLibrary("skills");
        app.Tap(Near(app, "Ambush"));
        Assert.True(Dialog(app).Contains("[Reikland Mercenaries]") && Dialog(app).Contains("[Cult of the Possessed]"));
    }

    [Fact]
    public void Hero_archetype_dialog_opened_by_its_flag_raises_save_and_dismiss_with_the_edited_copy()
    {
        var app = OpenLibrary("skills");
        var vm = new WarriorArchetypeEditDialogViewModel(new WarriorArchetype { Name = "Champion", Category = WarriorArchetype.Heroes });
        WarriorArchetype? saved = null;
        var dismissed = new List<bool>();
        vm.SaveRequested += a => saved = a;
        vm.DismissRequested += dismissed.Add;
        // Setting IsOpen shows the dialog. Nothing else in this test opens it.
        vm.IsOpen = true;
        app.Tap("[Profile]");
        app.Toggle(Near(app, "Leader", -1));
        app.Type(Near(app, "Movement"), "5");
        app.Tap("[Save]");
        // Turning the leader flag on moves the saved copy from Heroes to Captains.
        Assert.Equal((WarriorArchetype.Captains, 5), (saved?.Category, saved?.Stats.M));
        // Saving dismisses the dialog once, with true.
        Assert.Equal([true], dismissed);

        vm = new WarriorArchetypeEditDialogViewModel(new WarriorArchetype());
        vm.IsOpen = true;
        // Pump runs the queued dispatcher work, so the open, and then the close, reach the screen
        // before it is read.
        app.Dispatcher.Pump();
        vm.IsOpen = false;
        app.Dispatcher.Pump();
        Assert.DoesNotContain("== dialog", app.Show());
    }
}
