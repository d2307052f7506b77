/*
 * Exercises the library editors for injuries, mutations, equipment, hired swords, dramatis
 * personae, schools of magic and equipment lists. Each test adds an entry through its dialog,
 * edits it, deletes a built-in entry, then reopens the library and checks DataStore. Controls are
 * reached by the text shown near them: Near finds the line ending with a name and steps a given
 * number of lines from it, Select taps the line above a name to pick its tile, and CloseTopDialog
 * taps the last close button shown. The last two tests drive a dialog and a selector page opened
 * from code and read their results.
 */
using HeadlessHost;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.DramatisPersonae;
using MordheimLedgerApp.Features.Library.EquipmentLists.CreateEdit;

namespace MordheimLedgerApp.Tests;

/// <summary>Library part A: dramatis personae, equipment, equipment lists, hired swords, injuries, schools of magic, mutations.</summary>
public class LibraryATests : AppTest
{
    private static string[] Lines(HeadlessApp app) => app.Show().Split('\n');

    /// <summary>
    /// The host acts on the text before the first dot of a trimmed line, which is the line's
    /// number.
    /// </summary>
    private static string Number(string line) => line.TrimStart().Split('.')[0];

    /// <summary>The number of the line <paramref name="offset"/> lines after the one showing <paramref name="text"/>.</summary>
    private static string Near(HeadlessApp app, string text, int offset = 1)
    {
        var lines = Lines(app);
        // Matching on ". " plus the text at the end of the trimmed line skips lines that only
        // contain the text somewhere.
        return Number(lines[Array.FindIndex(lines, l => l.TrimStart().EndsWith(". " + text)) + offset]);
    }

    /// <summary>Selects a tile: its tap area is the line above its name.</summary>
    private static void Select(HeadlessApp app, string name) => app.Tap(Near(app, name, -1));

    /// <summary>
    /// The last [×] shown belongs to the dialog drawn last, so only the top dialog is closed.
    /// </summary>
    private static void CloseTopDialog(HeadlessApp app) => app.Tap(Number(Lines(app).Last(l => l.Contains("[×]"))));

    /// <summary>
    /// An injury added under Henchmen is listed after that group's header. Renaming opens the
    /// editor, where the roll range becomes 7-8, and tapping the line below the name opens a detail
    /// dialog that shows the new range.
    /// </summary>
    [Fact]
    public void Injury_is_added_grouped_edited_deleted_and_kept()
    {
        var app = OpenLibrary("injuries");
        app.Tap("(Add)");
        app.Type("entry", "Broken jaw");
        app.Pick("picker", "Henchmen");
        app.Type("ex.", "7");
        app.Tap("[Save]");
        var shown = app.Show();
        Assert.True(shown.IndexOf("Henchmen") < shown.IndexOf("Broken jaw"));
        Select(app, "Broken jaw");
        app.Tap("(Rename)");
        app.Type("ex.", "7-8");
        app.Tap("[Save]");
        app.Tap(Near(app, "Broken jaw"));
        Assert.Contains("7-8", app.Show().Split("== dialog")[1]);
        CloseTopDialog(app);
        Select(app, "Survives");
        app.Tap("(Delete)");

        // Reopening the library reloads the stored injuries: the new one keeps its category and
        // range, and the deleted built-in stays gone.
        Assert.Contains("Broken jaw", OpenLibrary("injuries").Show());
        Assert.Equal((InjuryCategory.Henchman, "7-8"), DataStore.Injuries.Where(i => i.Name == "Broken jaw").Select(i => (i.Category, i.RollRange)).Single());
        Assert.DoesNotContain(DataStore.Injuries, i => i.Name == "Survives");
    }

    /// <summary>
    /// Saving without a name shows the error and keeps the dialog open. Cancel closes it, and the
    /// store still holds its six mutations.
    /// </summary>
    [Fact]
    public void Empty_name_shows_the_error_and_saves_nothing()
    {
        var app = OpenLibrary("mutations");
        app.Tap("(Add)");
        app.Type(Near(app, "Cost"), "30");
        app.Tap("[Save]");
        Assert.Contains("A name is required.", app.Show());
        app.Tap("[Cancel]");
        Assert.DoesNotContain("== dialog", app.Show());

        OpenLibrary("mutations");
        Assert.Equal(6, DataStore.Mutations.Count);
    }

    /// <summary>
    /// The mutation is limited to one warband through a picker confirmed inside the dialog. The
    /// warband chip in the detail dialog opens a second dialog, so splitting on the header gives
    /// three parts, and the Physical filter hides a mutation outside it.
    /// </summary>
    [Fact]
    public void Mutation_is_added_with_a_warband_filtered_edited_deleted_and_kept()
    {
        var app = OpenLibrary("mutations");
        app.Tap("(Add)");
        app.Type("entry", "Third eye");
        app.Type(Near(app, "Cost"), "25");
        app.Tap("[+]");
        Select(app, "Cult of the Possessed");
        app.Tap("(Confirm)");
        app.Tap("[Save]");
        Select(app, "Third eye");
        app.Tap("(Rename)");
        app.Type("editor", "Sees all.");
        app.Tap("[Save]");
        app.Tap(Near(app, "Third eye", 2));
        Assert.Contains("Sees all.", app.Show());
        app.Tap("[Cult of the Possessed]");
        Assert.Equal(3, app.Show().Split("== dialog").Length);
        CloseTopDialog(app);
        CloseTopDialog(app);
        app.Tap("[All]");
        app.Tap("[Physical]");
        Assert.DoesNotContain("Daemon soul", app.Show());
        Select(app, "Tentacle");
        app.Tap("(Delete)");

        OpenLibrary("mutations");
        var saved = DataStore.Mutations.Single(m => m.Name == "Third eye");
        Assert.Equal((25, "Sees all.", "Cult of the Possessed"), (saved.Cost, saved.Description, saved.RestrictedWarbands.Single().Name));
        Assert.DoesNotContain(DataStore.Mutations, m => m.Name == "Tentacle");
    }

    /// <summary>
    /// A Warhound in Animals gets WS 4 and the Animal special rule, whose detail shows its text,
    /// and its cost is set to 15 on rename.
    /// </summary>
    [Fact]
    public void Equipment_item_is_added_as_an_animal_edited_deleted_and_kept()
    {
        var app = OpenLibrary("equipment");
        app.Tap("(Add)");
        app.Type("entry", "Warhound");
        app.Pick("picker", "Animals");
        app.Type("WS:", "4");
        app.Tap("[Rules]");
        app.Tap("[Add special rule]");
        app.Tap("[Animal]");
        app.Tap("[Save]");
        Select(app, "Warhound");
        app.Tap("(Rename)");
        app.Type(Near(app, "Cost"), "15");
        app.Tap("[Save]");
        app.Tap(Near(app, "Warhound", 2));
        Assert.Contains("15 gc", app.Show().Split("== dialog")[1]);
        app.Tap("[Animal]");
        Assert.Contains("Gains no experience.", app.Show());
        CloseTopDialog(app);
        CloseTopDialog(app);
        Select(app, "Dagger");
        app.Tap("(Delete)");

        OpenLibrary("equipment");
        var saved = DataStore.EquipmentItems.Single(i => i.Name == "Warhound");
        Assert.Equal((EquipmentCategory.Animal, 15, 4, "Animal"), (saved.Category, saved.Cost, saved.Stats.WS, saved.SpecialRules.Single().Name));
        Assert.DoesNotContain(DataStore.EquipmentItems, i => i.Name == "Dagger");
    }

    /// <summary>
    /// The hired sword gets a hire cost, the Combat skill list and a sword. Renaming changes its
    /// move from 6" to 5", and deleting a built-in removes it from the store.
    /// </summary>
    [Fact]
    public void Hired_sword_is_added_edited_deleted_and_kept()
    {
        var app = OpenLibrary("hired-swords");
        app.Tap("(Add)");
        app.Type("Hired sword name", "Norse Shaman");
        app.Type(Near(app, "Hire Cost (crowns)"), "40");
        app.Toggle(Near(app, "Combat", -1));
        app.Tap("[image]");
        app.Tap("[Sword]");
        app.Tap("[Save]");
        Select(app, "Norse Shaman");
        app.Tap("(Rename)");
        app.Type("6\"", "5\"");
        app.Tap("[Save]");
        app.Tap(Near(app, "Norse Shaman", 2));
        Assert.Contains("Combat", app.Show().Split("== dialog")[1]);
        app.Tap("[Sword]");
        Assert.Contains("10 gc", app.Show().Split("== dialog")[2]);
        CloseTopDialog(app);
        CloseTopDialog(app);
        Select(app, "Halfling Scout");
        app.Tap("(Delete)");

        OpenLibrary("hired-swords");
        var saved = DataStore.HiredSwords.Single(h => h.Name == "Norse Shaman");
        Assert.Equal((40, 5, SkillCategory.Combat, "Sword"), (saved.HireCost, saved.Stats.M, saved.SkillCategories.Single(), saved.StartingEquipment.Single().Name));
        Assert.DoesNotContain(DataStore.HiredSwords, h => h.Name == "Halfling Scout");
    }

    /// <summary>
    /// Fields are reached by line offsets from their labels. The edit taps around Fear so that no
    /// special rule is left and sets the fee to hire fee only, and the pair persona opens a profile
    /// dialog for each member.
    /// </summary>
    [Fact]
    public void Dramatis_persona_is_added_edited_deleted_and_kept_and_a_pair_opens_its_profiles()
    {
        var app = OpenLibrary("dramatis-personae");
        app.Tap("(Add)");
        app.Type(Near(app, "Name", 2), "Bertha");
        app.Type(Near(app, "Hire (Fee)", 2), "50");
        app.Tap(Near(app, "Bonus Skills", 2));
        app.Tap("[Dodge]");
        app.Tap(Near(app, "Special Rules", 4));
        app.Tap("[Fear]");
        app.Tap("[OK]");
        Select(app, "Bertha");
        app.Tap("(Rename)");
        app.Pick("picker", "Hire fee only");
        app.Tap(Near(app, "Fear", -1));
        app.Tap(Near(app, "Fear", 3));
        app.Tap("[OK]");
        app.Tap(Near(app, "Ulli and Marquand", 2));
        app.Tap("[Ulli]");
        Assert.Contains("Mighty Blow", app.Show().Split("== dialog")[2]);
        CloseTopDialog(app);
        CloseTopDialog(app);
        Select(app, "Johann the Knife");
        app.Tap("(Delete)");

        OpenLibrary("dramatis-personae");
        var saved = DataStore.DramatisPersonae.Single(p => p.Name == "Bertha");
        Assert.Equal((FeeKind.HireOnly, 50, "Dodge", 0), (saved.FeeKind, saved.HireCost, saved.Skills.Single().Name, saved.SpecialRules.Count));
        Assert.DoesNotContain(DataStore.DramatisPersonae, p => p.Name == "Johann the Knife");
    }

    /// <summary>
    /// The spell editor is a dialog over the school dialog, so its Save is the last [Save] shown,
    /// and the school's own Save follows. Deleting the built-in school leaves only the new one,
    /// whose spell difficulty ends at 8.
    /// </summary>
    [Fact]
    public void Magic_school_is_saved_with_its_spells()
    {
        var app = OpenLibrary("magic-schools");
        app.Tap("(Add)");
        app.Type("entry", "Lesser Magic");
        app.Tap("[Spells]");
        app.Tap("[+]");
        app.Type(Near(app, "Name *"), "Fires of Uzhul");
        app.Type(Near(app, "Difficulty"), "7");
        app.Tap(Number(Lines(app).Last(l => l.EndsWith("[Save]"))));
        app.Tap("[Save]");
        Select(app, "Lesser Magic");
        app.Tap("(Rename)");
        app.Tap("[Spells]");
        app.Tap("[Fires of Uzhul]");
        app.Type(Near(app, "Difficulty"), "8");
        app.Tap(Number(Lines(app).Last(l => l.EndsWith("[Save]"))));
        app.Tap("[Save]");
        Select(app, "Chaos Rituals");
        app.Tap("(Delete)");

        Assert.DoesNotContain("Chaos Rituals", OpenLibrary("magic-schools").Show());
        var spell = DataStore.MagicSchools.Single().Spells.Single();
        Assert.Equal(("Lesser Magic", "Fires of Uzhul", 8), (DataStore.MagicSchools.Single().Name, spell.Name, spell.Difficulty));
    }

    /// <summary>
    /// The dialog is shown from code, and the taps drive it. Saving first without a name shows the
    /// error and keeps it open, and after a valid Save its task result is true and the list holds
    /// the name and item.
    /// </summary>
    [Fact]
    public void Equipment_list_dialog_names_the_list_and_picks_its_items()
    {
        var app = OpenLibrary("equipment");
        var list = new EquipmentList();
        var saved = new EquipmentListEditDialog(new(list, true)).ShowAsync();
        app.Tap("[Save]");
        Assert.Contains("A name is required.", app.Show());
        app.Type("entry", "Dwarf equipment");
        app.Tap("[Items]");
        app.Tap("[+]");
        app.Tap("[Axe]");
        app.Tap("[Save]");
        Assert.True(saved.Result);
        Assert.Equal(("Dwarf equipment", "Axe"), (list.Name, list.Items.Single().Name));
    }

    /// <summary>
    /// The selector page is pushed directly and the dispatcher pumped so it renders. Choosing a
    /// second persona replaces the first, and Confirm hands back only that one and closes the page.
    /// </summary>
    [Fact]
    public void Dramatis_persona_selector_hands_back_the_chosen_persona()
    {
        var app = OpenLibrary("dramatis-personae");
        var page = App.Services.GetRequiredService<DramatisPersonaSelectorPage>();
        _ = Shell.Current.Navigation.PushAsync(page);
        app.Dispatcher.Pump();
        Select(app, "Aenur, the Sword of Twilight");
        Select(app, "Johann the Knife");
        app.Tap("(Confirm)");
        Assert.Equal(["Johann the Knife"], ((DramatisPersonaViewModel)page.BindingContext).Selection.Result!.Select(p => p.Name));
        Assert.DoesNotContain("(Confirm)", app.Show());
    }
}
