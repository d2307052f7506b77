/*
 * Drives the upkeep, dismissal, equipment, trading, hiring and recruitment steps of the
 * end-of-game wizard and checks the treasury, roster, stash and history that Finish stores. Open
 * builds a game in progress whose stash holds a helmet and two shields, appends any personae or
 * hired swords a test needs, and opens the wizard. To skips ahead by tapping Next and, when a step
 * refuses, filling its empty entries and pickers, so each test acts only on the steps it checks.
 * Finish reaches the recap, taps Finish and restarts, so the returned warband is read back from
 * storage.
 */
using System.Text.RegularExpressions;
using HeadlessHost;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Warbands.EndOfGame;

namespace MordheimLedgerApp.Tests;

public class EndOfGameUpkeepTests : AppTest
{
    /// <summary>
    /// The warrior's name and archetype id are both the given id, and upkeep is its only stat; the
    /// kind defaults to dramatis persona.
    /// </summary>
    private static Warrior Persona(string id, int upkeep, WarriorKind kind = WarriorKind.DramatisPersona) =>
        new() { Name = id, ArchetypeId = id, Kind = kind, Stats = new() { Upkeep = upkeep } };

    /// <summary>A game in progress of a Reikland warband with a stash (a helmet, two shields), plus the given warriors; the wizard open.</summary>
    private static HeadlessApp Open(int treasury, params Warrior[] more)
    {
        // Settings are saved before Start. The extra warriors follow the three standard ones, so
        // they start at index 3, and the warband is made current and added to the stored list
        // before the wizard route opens.
        StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        var app = Start();
        DataStore.Current = new Warband
        {
            Name = "Reiklanders", ArchetypeId = "reikland", Treasury = treasury, Rating = 60, GameInProgress = true,
            Warriors =
            [
                new() { Name = "Gunther", ArchetypeId = "merc-captain", Experience = 20, Equipment = [new() { Item = DataStore.EquipmentItems.ById("sword")! }] },
                new() { Name = "Hans", ArchetypeId = "merc-champion", Experience = 8 },
                new() { Name = "Warriors", ArchetypeId = "merc-warrior", Kind = WarriorKind.Henchman, Count = 3, Experience = 2, Equipment = [new() { Item = DataStore.EquipmentItems.ById("dagger")! }] },
                .. more,
            ],
            Inventory = [new() { Item = DataStore.EquipmentItems.ById("helmet")! }, new() { Item = DataStore.EquipmentItems.ById("shield")!, Quantity = 2 }],
        };
        DataStore.Warbands.Add(DataStore.Current);
        app.Go("endofgame");
        return app;
    }

    /// <summary>Taps Next until <paramref name="text"/> shows; a step that refuses gets its empty entries numbered and its pickers' first choice.</summary>
    internal static void To(HeadlessApp app, string text)
    {
        // At most 40 advances are made. Each advance takes the first 30 characters after the
        // wizard header as the step's signature and taps Next. While that signature is still
        // shown, up to eight fixes follow: the first entry with an empty value gets the attempt
        // number n, otherwise the first unset picker gets the option named after "of", otherwise
        // Next is tapped again. If the text never shows, the loop simply ends, and the caller's
        // next act fails.
        for (var i = 0; i < 40 && !app.Show().Contains(text); i++)
        {
            var step = app.Show().Split("== End of game")[1][..30];
            app.Tap("Next");
            for (var n = 1; app.Show().Split("== End of game")[1].StartsWith(step) && n < 9; n++)
                if (Regex.Match(app.Show(), @"(\d+)\. entry[^\n]*: """"") is { Success: true } entry)
                    app.Type(entry.Groups[1].Value, n.ToString());
                else if (Regex.Match(app.Show(), @"(\d+)\. picker [^\n]*: - of ([^,\n]+)") is { Success: true } picker)
                    app.Pick(picker.Groups[1].Value, picker.Groups[2].Value);
                else
                    app.Tap("Next");
        }
    }

    /// <summary>The number of the <paramref name="n"/>th shown line containing <paramref name="text"/> after the line containing <paramref name="after"/>.</summary>
    private static string Line(HeadlessApp app, string text, string after = "==", int n = 0) =>
        Regex.Matches(app.Show().Split(after, 2)[1], @"(\d+)\. (.*)").Where(m => m.Groups[2].Value.Contains(text)).ElementAt(n).Groups[1].Value;

    /// <summary>
    /// Callers get the warband reloaded after the restart, so their asserts check what was stored.
    /// </summary>
    private static Warband Finish(HeadlessApp app)
    {
        To(app, "[Finish]");
        app.Tap("Finish");
        Start();
        return DataStore.Current!;
    }

    /// <summary>
    /// With 100 gc and three personae, one is paid its 35, leaving the 65 shown, and one is let go.
    /// For the pair, the checkbox is ticked and 20 is typed, but a choice is still asked for until
    /// Duel is picked; the duel is lost and the pair leaves.
    /// </summary>
    [Fact]
    public void Upkeep_pays_one_persona_lets_another_go_and_a_pair_unpaid_duels_and_leaves()
    {
        var app = Open(100, Persona("aenur", 35), Persona("johann", 20), Persona("ulli-marquand", 50));
        To(app, "1. Dramatis personae");
        app.Pick(Line(app, "picker", "aenur"), "Pay the upkeep");
        app.Pick(Line(app, "picker", "johann"), "Let go");
        app.Tap("Next");
        Assert.Contains("Treasury: 65 gc", app.Show());
        app.Toggle(Line(app, "[ ]"));
        app.Type(Line(app, "entry"), "20");
        Assert.Contains("Make a choice.", app.Show());
        app.Pick(Line(app, "picker"), "Duel");
        app.Tap("Next");
        Assert.Contains("Marquand", app.Show());
        Assert.Contains("Duel lost.", app.Show());

        To(app, "[Finish]");
        Assert.Contains("Ulli and Marquand: Duel lost.", app.Show());
        var warband = Finish(app);
        // Only the paid persona stays, after the standard three. The treasury is 100 − 35 = 65,
        // and the first history entry records the payment and the departure.
        Assert.Equal(["Gunther", "Hans", "Warriors", "aenur"], warband.Warriors.Select(w => w.Name));
        Assert.Equal(65, warband.Treasury);
        Assert.Contains("aenur: 35 gc paid, johann leaves", warband.History[0].Text);
    }

    /// <summary>
    /// Paying the bodyguard's 30 leaves 70, too little for a second bodyguard at 80, so that pick
    /// shows the gold error. The 15 gc scout fits, but Next is refused until it has a name.
    /// </summary>
    [Fact]
    public void A_hired_sword_is_paid_and_a_new_one_hired_once_named_and_affordable()
    {
        var app = Open(100, Persona("ogre-bodyguard", 30, WarriorKind.HiredSword));
        To(app, "1. Hired swords");
        app.Pick(Line(app, "picker"), "Pay the upkeep");
        app.Pick(Line(app, "picker", n: 1), "Ogre Bodyguard (80 gc)");
        Assert.Contains("Not enough gold in the treasury.", app.Show());
        app.Pick(Line(app, "picker", n: 1), "Halfling Scout (15 gc)");
        app.Tap("Next");
        Assert.Contains("Every warrior needs a name.", app.Show());
        app.Type(Line(app, "entry Name"), "Pip");
        app.Tap("Next");
        Assert.Contains("1. Dismiss warriors", app.Show());

        // The hire becomes the last warrior, carrying its starting bow and dagger, and the
        // treasury is 100 − 30 − 15 = 55.
        var warband = Finish(app);
        var pip = warband.Warriors[^1];
        Assert.Equal(("Pip", WarriorKind.HiredSword, "Bow, Dagger"), (pip.Name, pip.Kind, string.Join(", ", pip.Equipment)));
        Assert.Equal(55, warband.Treasury);
    }

    /// <summary>
    /// A D66 of 36 leaves the captain without his sword and an 11 kills the bodyguard. The dead
    /// hired sword gets no upkeep choice, and the lost sword is not offered for sharing, but the
    /// stash helmet can be moved to the captain.
    /// </summary>
    [Fact]
    public void A_robbed_hero_keeps_what_is_shared_out_to_him_and_a_dead_hired_sword_is_neither_paid_nor_let_go()
    {
        var app = Open(100, Persona("ogre-bodyguard", 30, WarriorKind.HiredSword));
        To(app, "Mark the warriors taken out of action.");
        app.Toggle(Line(app, "[ ]", "Gunther"));
        app.Toggle(Line(app, "[ ]", "ogre-bodyguard"));
        app.Tap("Next");
        app.Type(Line(app, "entry D66"), "36");
        app.Tap("Next");
        app.Type(Line(app, "entry D66"), "11");
        To(app, "1. Hired swords");
        Assert.DoesNotContain("Pay the upkeep", app.Show());
        To(app, "1. Share out equipment");
        Assert.DoesNotContain("[Sword]", app.Show());
        app.Tap(Line(app, "[⇄]", "Helmet"));
        app.Tap(Line(app, "[Gunther]", "== dialog"));

        // The helmet is all the captain carries. The treasury stays at 100 because the dead hired
        // sword costs nothing, and the rating falls from 60 to 55.
        var warband = Finish(app);
        Assert.Equal(["Helmet"], warband.Warriors[0].Equipment.Select(e => e.Name));
        Assert.Equal((100, 55), (warband.Treasury, warband.Rating));
    }

    /// <summary>
    /// Dismissing one figure of the three-strong group shows 1/3 and puts its dagger under
    /// recovered equipment.
    /// </summary>
    [Fact]
    public void A_dismissed_henchman_leaves_its_kit_in_the_stash()
    {
        var app = Open(100);
        To(app, "1. Dismiss warriors");
        app.Tap(Line(app, "[+]"));
        Assert.Contains("1/3", app.Show());
        Assert.Contains("[Dagger]", app.Show().Split("Recovered equipment")[1]);
        // His dagger sold, then the dismissal taken back: the sale keeps to what the stash holds.
        To(app, "Net total");
        app.Tap(Line(app, "[+]", n: 1));
        app.Tap(Line(app, "[+]", "Dagger"));
        app.Tap("Confirm");
        // Back is tapped until the dismissal step shows again, and the trade made in the later
        // step is kept while the dismissal is undone with [–] and redone with [+].
        while (!app.Show().Contains("1. Dismiss warriors"))
            app.Tap("Back");
        app.Tap(Line(app, "[–]"));
        app.Tap(Line(app, "[+]"));

        // The group ends at 2 figures with the dagger in the stash, and the history has no ×0
        // line, so no sale of nothing was recorded.
        var warband = Finish(app);
        Assert.Equal(2, warband.Warriors[2].Count);
        Assert.Contains(warband.Inventory, l => l.Name == "Dagger");
        Assert.DoesNotContain("×0", warband.History[0].Text);
    }

    /// <summary>
    /// Moving the captain's sword opens a dialog listing the possible receivers, and picking the
    /// champion lists the sword under him.
    /// </summary>
    [Fact]
    public void A_weapon_moves_to_another_hero_and_trading_applies_its_net_total()
    {
        var app = Open(100);
        To(app, "1. Share out equipment");
        app.Tap(Line(app, "[⇄]", "Gunther"));
        app.Tap(Line(app, "[Hans]", "== dialog"));
        Assert.Contains("[Sword]", app.Show().Split("Hans")[1]);
        // Gunther dismissed afterwards: his sword goes to the stash once, not also to Hans.
        while (!app.Show().Contains("1. Dismiss warriors"))
            app.Tap("Back");
        app.Toggle(Line(app, "[ ]", "Gunther"));
        To(app, "1. Share out equipment");
        app.Tap("Next");
        // In trading, buying a helmet takes the shown 100 gc to 90. Selling shields stops at the 2
        // held, so three taps give 2/2 worth 4 gc, and the net total is −10 + 4 = −6.
        app.Tap(Line(app, "[+]"));
        Assert.Contains("2. 100 gc", app.Show());
        app.Tap(Line(app, "[+]", "Helmet"));
        Assert.Contains("2. 90 gc", app.Show());
        app.Tap("Confirm");
        app.Tap(Line(app, "[+]", n: 1));
        app.Tap(Line(app, "[+]", "Shield"));
        app.Tap(Line(app, "[+]", "Shield"));
        app.Tap(Line(app, "[+]", "Shield"));
        Assert.Contains("2/2", app.Show());
        app.Tap("Confirm");
        Assert.Contains("[Shield ×2 (4 gc)]", app.Show());
        Assert.Matches(@"Net total\n\d+\. -6", app.Show());

        // The champion is now first and carries nothing, the stash holds two helmets and the
        // sword, the shields are gone, and the treasury is 100 − 6 = 94.
        var warband = Finish(app);
        Assert.Equal(("Hans", 0), (warband.Warriors[0].Name, warband.Warriors[0].Equipment.Count));
        Assert.Equal([("Helmet", 2), ("Sword", 1)], warband.Inventory.Select(l => (l.Name, l.Quantity)).OrderBy(l => l.Name));
        Assert.Equal(94, warband.Treasury);
    }

    /// <summary>
    /// With 300 gc, a Youngblood is recruited, named and given a dagger (treasury 283). Two
    /// Marksmen are then added, a new group is given a bow, split, and the second bow removed
    /// before the group is named, and finally a figure is added to the existing group.
    /// </summary>
    [Fact]
    public void Heroes_and_henchmen_are_recruited_and_a_group_topped_up()
    {
        var app = Open(300);
        To(app, "1. Recruitment");
        app.Tap(Line(app, "[+]", "Youngblood"));
        app.Tap("Next");
        app.Type(Line(app, "entry Youngblood"), "Otto");
        app.Tap("+");
        app.Tap(Line(app, "[Dagger]", "== dialog"));
        Assert.Contains("Treasury: 283 gc", app.Show());
        app.Tap("Next");
        app.Tap(Line(app, "[+]", "Marksman"));
        app.Tap(Line(app, "[+]", "Marksman"));
        app.Tap("Next");
        app.Tap(Line(app, "[+]"));
        app.Tap(Line(app, "[Bow]", "== dialog"));
        app.Tap(Line(app, "Split group"));
        app.Tap(Line(app, "[×]", "[Bow]", 1));
        Assert.Contains("[Bow]", app.Show());
        app.Tap("Next");
        app.Type(Line(app, "entry"), "Shots");
        app.Tap("Next");
        app.Tap(Line(app, "[+]", "Warriors"));
        // Topping up the existing group shows a surcharge of 4 within a total of 31.
        Assert.Matches(@"Surcharge\n\d+\. 4\n\d+\. Total\n\d+\. 31", app.Show());

        var warband = Finish(app);
        Assert.Equal((4, "Otto", "Dagger"), (warband.Warriors[2].Count, warband.Warriors[3].Name, warband.Warriors[3].Equipment[0].Name));
        Assert.Equal(("Shots", 1, "Bow", WarriorKind.Henchman), (warband.Warriors[4].Name, warband.Warriors[4].Count, warband.Warriors[4].Equipment[0].Name, warband.Warriors[4].Kind));
        // The treasury falls by each cost in turn: 17 for the new hero with his dagger, then 35,
        // 25 and the 31 top-up.
        Assert.Equal(300 - 17 - 35 - 25 - 31, warband.Treasury);
    }

    /// <summary>
    /// The swordsman limit counts the new group together with the existing group of four, so after
    /// one new swordsman the existing group cannot grow and shows 4 +0.
    /// </summary>
    [Fact]
    public void A_type_limit_counts_a_new_group_and_the_figures_added_to_a_group_together()
    {
        var app = Open(300, new Warrior { Name = "Blades", ArchetypeId = "merc-swordsman", Kind = WarriorKind.Henchman, Count = 4 });
        To(app, "1. New henchmen");
        app.Tap(Line(app, "[+]", "Swordsman"));
        To(app, "1. Add to existing groups");
        app.Tap(Line(app, "[+]", "Blades"));
        Assert.Contains("4 +0", app.Show());
    }

    /// <summary>
    /// The recap lists the scout's hire and the rating change from 60 to 52 after the champion's
    /// dismissal. After a restart the roster shows the hire and not the dismissed hero, and the
    /// treasury is 100 − 15 = 85.
    /// </summary>
    [Fact]
    public void Finish_writes_the_roster_that_the_warband_screen_shows_after_a_restart()
    {
        var app = Open(100);
        To(app, "1. Hired swords");
        app.Pick(Line(app, "picker"), "Halfling Scout (15 gc)");
        app.Type(Line(app, "entry Name"), "Pip");
        app.Tap("Next");
        app.Toggle(Line(app, "[ ]", "Hans"));
        To(app, "[Finish]");
        var recap = app.Show();
        Assert.Contains("Pip hired (Halfling Scout, 15 gc)", recap);
        Assert.Contains("Warband rating: 60 → 52", recap);
        app.Tap("Finish");

        var shown = Start().Show();
        Assert.Contains("Pip", shown);
        Assert.DoesNotContain("Hans", shown);
        Assert.False(DataStore.Current!.GameInProgress);
        Assert.Equal((85, 52), (DataStore.Current.Treasury, DataStore.Current.Rating));
        Assert.Contains("Dismissed: Hans", DataStore.Current.History[0].Text);
    }

    /// <summary>
    /// The 40 gc treasury falls 10 short of the pair's 50, and seizing equipment takes the helmet,
    /// the dearest stash item, for the 10 gc owed.
    /// </summary>
    [Fact]
    public void An_unpaid_pair_seizes_the_dearest_stash_items_and_spending_stays_within_the_treasury_and_limits()
    {
        var app = Open(40, Persona("ulli-marquand", 50));
        To(app, "ask for a bribe");
        app.Pick(Line(app, "picker"), "Seize equipment");
        Assert.Contains("Seized: 10 gc of the 10 gc owed", app.Show());
        Assert.Contains("[Helmet]", app.Show());
        To(app, "1. Dismiss warriors");
        // A henchman is dismissed so that its dagger reaches the stash for the later top-up.
        app.Tap(Line(app, "[+]"));

        To(app, "1. Trading");
        // With no gold left, heavy armour at 50 gc stays at 0, and a captain at 60 gc cannot be
        // added.
        app.Tap(Line(app, "[+]"));
        app.Tap(Line(app, "[+]", "Heavy armour"));
        Assert.Matches(@"Heavy armour\n\s*\d+\. 50 gc\n\s*\d+\. \[–\]\n\s*\d+\. 0\n", app.Show()); // dearer than the gold left
        app.Tap("Cancel");
        app.Tap("Next");
        app.Tap(Line(app, "[+]", "Mercenary Captain"));
        Assert.Matches(@"Captain \(60 gc\)\n\d+\. \[−\]\n\d+\. 0", app.Show());

        // Topping up the group offers the stash dagger with nothing spent, and then the addition
        // is taken back. Finish stores 0 gc, four warriors, and the shield and dagger in the
        // stash.
        To(app, "1. Add to existing groups");
        app.Tap(Line(app, "[+]", "Warriors"));
        Assert.Contains("From the stash: Dagger", app.Show());
        Assert.Matches(@"Dagger ×1\n\d+\. 0\n", app.Show());
        app.Tap(Line(app, "[–]", "Warriors"));
        var warband = Finish(app);
        Assert.Equal((0, 4), (warband.Treasury, warband.Warriors.Count));
        Assert.Equal(["Shield", "Dagger"], warband.Inventory.Select(l => l.Name));
    }
}
