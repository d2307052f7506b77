/*
 * Drives the end-of-game wizard through the headless host on a fixed warband and checks both what
 * the wizard shows and what it writes back to the current warband. Open stores English settings,
 * places a warband of two heroes and a three-strong henchman group with 100 crowns in DataStore,
 * and navigates to the wizard. The helpers find shown lines by their text and turn them into the
 * numbered lines the host acts on, while Explore, To and Finish step through the wizard by tapping
 * Next. Each fact enters results and dice, asserts the texts and blocks shown, and after Finish
 * compares treasury, shards, warriors or inventory.
 */
using System.Text.RegularExpressions;
using HeadlessHost;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Warbands.EndOfGame;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Tests;

public class EndOfGameExplorationTests : AppTest
{
    /// <summary>Opens the wizard on a game of a warband of two heroes and three henchmen.</summary>
    private static HeadlessApp Open(int treasury = 100, int shards = 0)
    {
        // Language en makes the app's texts come out in English, the language the assertions below
        // are written in.
        StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        var app = Start();
        DataStore.Current = new Warband
        {
            Name = "Reiklanders", ArchetypeId = "reikland", Treasury = treasury, WyrdstoneShards = shards, GameInProgress = true, Warriors =
            [
                new() { Name = "Gunther", ArchetypeId = "merc-captain", Experience = 20 },
                new() { Name = "Hans", ArchetypeId = "merc-champion", Experience = 8 },
                new() { Name = "Warriors", ArchetypeId = "merc-warrior", Kind = WarriorKind.Henchman, Count = 3 },
            ],
        };
        DataStore.Warbands.Add(DataStore.Current);
        app.Go("endofgame");
        return app;
    }

    /// <summary>The number of the <paramref name="n"/>th shown line containing <paramref name="text"/> after the line containing <paramref name="after"/>.</summary>
    private static int Line(HeadlessApp app, string text, string after = "==", int n = 0) =>
        int.Parse(Regex.Matches(app.Show().Split(after, 2)[1], @"(\d+)\. (.*)").Where(m => m.Groups[2].Value.Contains(text)).ElementAt(n).Groups[1].Value);

    /// <summary>Picks the result, then types the exploration dice.</summary>
    private static void Explore(HeadlessApp app, string result, params string[] dice)
    {
        Do(app, a => a.Pick("picker", result));
        app.Tap("Next");
        // Dice fill the entries in the order they are shown; the lambda runs at once inside Do, so
        // capturing the loop variable i is harmless.
        for (var i = 0; i < dice.Length; i++)
            Do(app, a => a.Type(Line(a, "entry", n: i).ToString(), dice[i]));
        app.Tap("Next");
    }

    // The host acts on the lines it showed last: each act shows the page first.
    private static void Do(HeadlessApp app, Action<HeadlessApp> act)
    {
        app.Show();
        act(app);
    }

    /// <summary>Taps Next until the page shows <paramref name="text"/>.</summary>
    private static void To(HeadlessApp app, string text)
    {
        // Stops after 30 taps even if the text never appears, leaving the failure to the caller's
        // next assertion.
        for (var i = 0; i < 30 && !app.Show().Contains(text); i++)
            app.Tap("Next");
    }

    private static void Finish(HeadlessApp app)
    {
        To(app, "[Finish]");
        app.Tap("Finish");
    }

    [Fact]
    public void Dice_find_shards_and_trigger_a_result_whose_finds_go_to_the_warband()
    {
        var app = Open();
        Do(app, a => a.Pick("picker", "Defeat"));
        app.Tap("Next");
        // The dice 3 and 3 add to 6, and the 2 shards asserted match Shards(6) = 2 in the table
        // fact below.
        Do(app, a => a.Type(Line(a, "entry").ToString(), "3"));
        Do(app, a => a.Type(Line(a, "entry", n: 1).ToString(), "3"));
        Assert.Contains("Wyrdstone shards found: 2", app.Show());
        app.Tap("Next");

        // The double of 3s leads to the Corpse result, whose weapon, armour and D6 dice are typed
        // next.
        Assert.Contains("Corpse", app.Show());
        Do(app, a => a.Type(Line(a, "entry", "Weapon").ToString(), "4"));
        Do(app, a => a.Type(Line(a, "entry", "Armour").ToString(), "2"));
        Do(app, a => a.Type("entry D6", "5"));
        Do(app, a => a.Pick(Line(a, "picker").ToString(), "Sword"));
        Assert.Contains("Armour: not found", app.Show());
        To(app, "[Finish]");
        Assert.Contains("Exploration : Corpse", app.Show());
        app.Tap("Finish");

        var screen = app.Show();
        // 105 is the 100 crowns of Open plus 5 gained in the game, and the 2 shards found are
        // stored.
        Assert.Contains("entry Gold crowns: \"105\"", screen);
        Assert.Contains("entry Wyrdstone shards: \"2\"", screen);
        // The Sword picked on the Corpse page must appear in the stash dialog.
        app.Tap("Stash");
        Assert.Contains("Sword", app.Show().Split("== dialog")[1]);
    }

    [Fact]
    public void Shards_sold_are_priced_by_the_chart_for_the_warband_size()
    {
        var app = Open(shards: 3);
        To(app, "Sell wyrdstone");
        Assert.Contains("In stock: 3 shards", app.Show());
        Do(app, a => a.Tap("+"));
        Do(app, a => a.Tap("+"));
        // Two taps on + sell 2 of the 3 shards; the 55 crowns and the one shard left show up after
        // Finish as (155, 1).
        Assert.Contains("2 shards sold for 55 gc", app.Show());
        Assert.Equal([0, 2, 0], EndOfGamePageViewModel.ForCurrent().WyrdstoneSaleTableRows.Take(3).Select(r => r.HighlightedBucketNumber));
        Finish(app);
        Assert.Equal((155, 1), (DataStore.Current!.Treasury, DataStore.Current.WyrdstoneShards));
    }

    [Fact]
    public void Veterans_are_rolled_and_shown_on_the_recap()
    {
        var app = Open();
        To(app, "Auto Roll");
        Do(app, a => a.Type("entry", "7"));
        app.Tap("Next");
        Assert.Contains("Enter a D6 roll from the table.", app.Show());
        app.Tap("Auto Roll");
        // The auto-rolled die is read back from its entry, so the recap is checked against
        // whatever was rolled.
        var roll = Regex.Match(app.Show(), "entry : \"(\\d)\"").Groups[1].Value;
        To(app, "[Finish]");
        Assert.Contains($"Veterans available with {roll} experience", app.Show());
    }

    [Fact]
    public void Rare_items_found_are_bought_within_the_gold_and_shards_left()
    {
        // 50 crowns is too little for the 80 gc Warhorse but enough for the 40 gc Horse.
        var app = Open(treasury: 50);
        To(app, "Rare items");
        Do(app, a => a.Pick(Line(a, "picker", "Gunther").ToString(), "Horse"));
        Do(app, a => a.Type(Line(a, "entry 2D6", "Gunther").ToString(), "8"));
        Do(app, a => a.Pick(Line(a, "picker", "Hans").ToString(), "Warhorse"));
        Do(app, a => a.Type(Line(a, "entry 2D6", "Hans").ToString(), "11"));
        Assert.Equal(2, Regex.Matches(app.Show(), "found").Count);
        app.Tap("Next");

        // The checkbox is taken to be the line just above its price text, hence the minus one.
        Do(app, a => a.Toggle((Line(a, "Warhorse: 80 gc") - 1).ToString()));
        // 50 - 80 gives the -30 shown; Next does not leave the page while gold is short, so the
        // choice is changed on the same page.
        Assert.Contains("Treasury: -30 gc", app.Show());
        Assert.Contains("Not enough gold.", app.Show());
        app.Tap("Next");
        Do(app, a => a.Toggle((Line(a, "Warhorse: 80 gc") - 1).ToString()));
        Do(app, a => a.Toggle((Line(a, "Horse: 40 gc") - 1).ToString()));
        Assert.DoesNotContain("Not enough gold.", app.Show());
        Finish(app);
        // 50 - 40 leaves 10, and the Horse is the only item bought.
        Assert.Equal((10, "Horse"), (DataStore.Current!.Treasury, Assert.Single(DataStore.Current.Inventory).Name));
    }

    [Fact]
    public void Dice_text_and_shard_totals_follow_the_tables()
    {
        // Shards maps a dice total to shards found. Parse rejects text that does not fit its
        // expression (35 is no multiple of 10, 70 is above 60, 4 is above 3) and reads a plain
        // number as itself. Roll of 2D6*5 must land on a multiple of 5 from 10 to 60.
        Assert.Equal([0, 1, 2, 2, 7], new[] { 0, 5, 6, 11, 36 }.Select(ExplorationTables.Shards));
        Assert.Equal([30, null, null, 3, null, 2], new[] { ("D6*10", "30"), ("D6*10", "35"), ("D6*10", "70"), ("D3", "3"), ("D3", "4"), ("2", "2") }.Select(t => ExplorationTables.Parse(t.Item1, t.Item2)));
        Assert.All(Enumerable.Range(0, 50).Select(_ => ExplorationTables.Roll("2D6*5")), n => Assert.True(n is >= 10 and <= 60 && n % 5 == 0));
    }

    [Fact]
    public void A_triple_beats_a_double_its_gold_needs_a_double_and_its_experience_is_shared_out()
    {
        var app = Open();
        // Three 1s form a triple, and the page that follows is the Tavern.
        Explore(app, "Victory", "1", "1", "1");
        Assert.Contains("Tavern", app.Show());
        Do(app, a => a.Type("entry D6*10", "30"));
        Do(app, a => a.Type(Line(a, "entry").ToString(), "2"));
        Do(app, a => a.Type(Line(a, "entry", n: 1).ToString(), "3"));
        Do(app, a => a.Type("entry D3", "2"));
        Do(app, a => a.Tap(Line(a, "[+]", "Gunther").ToString()));
        Do(app, a => a.Tap(Line(a, "[+]", "Gunther").ToString()));
        Do(app, a => a.Tap(Line(a, "[+]", "Hans").ToString()));
        Do(app, a => a.Type("entry D3", "1"));
        // Next keeps the Tavern page open while the experience handed out with + does not match
        // the D3 total.
        Assert.Contains("Share out exactly 1 experience.", app.Show());
        app.Tap("Next");
        Assert.Contains("Tavern", app.Show());
        Do(app, a => a.Type("entry D3", "2"));
        Finish(app);
        // The treasury stays at 100 although 30 was typed for the D6*10 gold, and Gunther ends 2
        // above his starting 20.
        Assert.Equal((100, 22, 8), (DataStore.Current!.Treasury, DataStore.Current.Warriors[0].Experience, DataStore.Current.Warriors[1].Experience));
    }

    [Fact]
    public void Freed_prisoners_join_within_the_number_of_free_hired_swords()
    {
        var app = Open();
        // Three 3s lead to a Prisoners block that lists a freed Warrior.
        Explore(app, "Victory", "3", "3", "3");
        Assert.Contains("Warrior", app.Show().Split("Prisoners")[1]);
        foreach (var sword in new[] { "Elf Ranger", "Halfling Scout" })
        {
            Do(app, a => a.Tap("Add"));
            Do(app, a => a.Tap(sword));
        }
        // With two swords added only one may join, so Next stays on the page until the Halfling
        // Scout is removed with its ✕.
        Assert.Contains("At most 1 hired swords join.", app.Show());
        app.Tap("Next");
        Do(app, a => a.Tap(Line(a, "[✕]", "Halfling Scout").ToString()));
        Finish(app);
        // The freed Warrior joins as a henchman and the Elf Ranger as a hired sword, both after
        // the first three.
        Assert.Equal(["Gunther", "Hans", "Warriors", "Warrior", "Elf Ranger"], DataStore.Current!.Warriors.Select(w => w.Name));
        Assert.Equal((WarriorKind.Henchman, WarriorKind.HiredSword), (DataStore.Current.Warriors[3].Kind, DataStore.Current.Warriors[4].Kind));
    }
}
