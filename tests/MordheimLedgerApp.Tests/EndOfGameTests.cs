/*
 * Drives the end-of-game wizard through the headless host and checks both what its pages show and
 * what Finish writes to the stored warband. Each test builds the same game in progress with Game,
 * opens the wizard route, and steps forward with Next, which passes over the steps these games
 * leave empty. Every act goes through Tap, Type, Pick or Toggle so the page is shown first, and
 * Line maps a shown text to the numbered line the host acts on. Calling Start again after Finish
 * reloads the saved data, so the final asserts check what was written rather than the objects the
 * wizard edited.
 */
using System.Text.RegularExpressions;
using HeadlessHost;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Warbands.EndOfGame;
using MordheimLedgerApp.Shared.Foundation;

namespace MordheimLedgerApp.Tests;

public class EndOfGameTests : AppTest
{
    /// <summary>
    /// Builds a game in progress with treasury 100 and rating 60: a captain with 20 XP, WS 4 and a
    /// sword, a champion with 8 XP and WS 4, and a group of three henchmen with S 3. Settings are
    /// saved before Start, so the app it starts shows the English text the asserts look for.
    /// </summary>
    private static (HeadlessApp, Warband) Game()
    {
        StorageService.SaveSettings(new AppSettings { Palette = "Mordheim", Language = "en" });
        var app = Start();
        DataStore.Current = new Warband
        {
            Name = "Reiklanders", Treasury = 100, Rating = 60, GameInProgress = true, Warriors =
            [
                new() { Name = "Gunther", ArchetypeId = "merc-captain", Experience = 20, Stats = new() { WS = 4 }, Equipment = [new() { Item = DataStore.EquipmentItems.ById("sword")! }] },
                new() { Name = "Hans", ArchetypeId = "merc-champion", Experience = 8, Stats = new() { WS = 4 } },
                new() { Name = "Warriors", ArchetypeId = "merc-warrior", Kind = WarriorKind.Henchman, Count = 3, Stats = new() { S = 3 } },
            ],
        };
        // The warband is made current and also added to the stored list; the tests later restart
        // the app and read DataStore.Current back.
        DataStore.Warbands.Add(DataStore.Current);
        return (app, DataStore.Current);
    }

    /// <summary>Opens the wizard on the game (the route of the warband screen's End of game).</summary>
    private static HeadlessApp Open()
    {
        var (app, _) = Game();
        app.Go("endofgame");
        return app;
    }

    /// <summary>The number of the <paramref name="n"/>th shown line containing <paramref name="text"/> after the line containing <paramref name="after"/>.</summary>
    private static string Line(HeadlessApp app, string text, string after = "==", int n = 0) =>
        Regex.Matches(app.Show().Split(after, 2)[1], @"(\d+)\. (.*)").Where(m => m.Groups[2].Value.Contains(text)).ElementAt(n).Groups[1].Value;

    /// <summary>Taps Next; the steps of the wizard's other parts, left empty by these games, are passed over.</summary>
    private static void Next(HeadlessApp app, int times = 1)
    {
        // Each requested step taps Next at least once, then keeps tapping while the page shows any
        // OtherParts prompt, so one call lands on the next step the test fills in.
        for (var i = 0; i < times; i++)
            do Tap(app, "Next"); while (OtherParts.Any(app.Show().Contains));
    }

    /// <summary>
    /// Prompts of wizard steps these tests never fill; Next matches the whole shown page against
    /// each with Contains.
    /// </summary>
    private static readonly string[] OtherParts = ["Enter the exploration dice.", "[Auto Roll]", "Choose how many shards to sell.", "Roll to find rare items.",
        "Hire a hired sword", "Choose the warriors who leave the warband.", "Move equipment between warriors and the stash.", "Net total", "New figures join the group"];

    // The host acts on the lines it showed last: each act shows the page first.
    private static void Tap(HeadlessApp app, string which) { app.Show(); app.Tap(which); }
    private static void Type(HeadlessApp app, string which, string text) { app.Show(); app.Type(which, text); }
    private static void Pick(HeadlessApp app, string which, string item) { app.Show(); app.Pick(which, item); }
    private static void Toggle(HeadlessApp app, string which) { app.Show(); app.Toggle(which); }

    /// <summary>
    /// Victory is picked, then on the next step the first checkbox is ticked and its [+] tapped
    /// twice, so two captives are counted and the first is named. Three more steps reach the
    /// rewards, where 30 crowns, 2 shards and a dagger are entered.
    /// </summary>
    [Fact]
    public void Result_rewards_and_captives_are_on_the_recap_and_written_at_finish()
    {
        var app = Open();
        Pick(app, "picker", "Victory");
        Next(app);
        Toggle(app, Line(app, "[ ]"));
        Tap(app, Line(app, "[+]"));
        Tap(app, Line(app, "[+]"));
        Type(app, "Captive 1", "Ratskin");
        Next(app, 3);
        Type(app, "Gold crowns", "30");
        Type(app, "Wyrdstone shards", "2");
        Tap(app, "Add an item");
        Tap(app, "Dagger");
        Next(app);

        // The recap shows every entry before anything is written, and Finish then closes the
        // wizard.
        var recap = app.Show();
        Assert.Contains("Result : Victory", recap);
        Assert.Contains("Captured enemies: 2 (Ratskin)", recap);
        Assert.Contains("Gold crowns: 30", recap);
        Assert.Contains("Wyrdstone shards: 2", recap);
        Assert.Contains("Dagger", recap);
        Tap(app, "Finish");
        Assert.DoesNotContain("== End of game", app.Show());

        // After the reload the treasury is 100 + 30 = 130, the shards are 2, the dagger is the
        // only stash item, and the result and captives are joined in the last history entry.
        Start();
        var warband = DataStore.Current!;
        Assert.False(warband.GameInProgress);
        Assert.Equal((130, 2), (warband.Treasury, warband.WyrdstoneShards));
        Assert.Equal("Dagger", Assert.Single(warband.Inventory).Name);
        Assert.Equal("Result: Victory. Captured enemies: 2 (Ratskin)", warband.History[^1].Text);
    }

    /// <summary>
    /// The captain, the champion and one henchman are marked out of action, and the injury rows are
    /// then walked in order, numbered 1/3 to 3/3.
    /// </summary>
    [Fact]
    public void Out_of_action_warriors_roll_their_injuries_and_finish_updates_the_roster()
    {
        var app = Open();
        Next(app, 2);
        Toggle(app, Line(app, "[ ]", "Gunther"));
        Toggle(app, Line(app, "[ ]", "Hans"));
        Tap(app, Line(app, "[+]", "Warriors"));
        Next(app);
        Assert.Contains("Gunther (1/3)", app.Show());
        // A typed D66 of 22 shows the leg wound text at once, before Next is tapped.
        Type(app, "entry D66", "22");
        Assert.Contains("Leg wound: -1 Movement.", app.Show());
        Next(app);

        Assert.Contains("Hans (2/3)", app.Show());
        Next(app);
        Assert.Contains("Enter a D66 roll from the table.", app.Show());
        // Roll fills the entry with a random D66, so the shown name is checked against the hero
        // injury whose range holds the parsed roll rather than against a fixed name.
        Tap(app, "Roll");
        var roll = int.Parse(Regex.Match(app.Show(), "entry D66: \"(\\d+)\"").Groups[1].Value);
        Assert.Contains(DataStore.Injuries.First(i => i.Category == Core.Models.Library.InjuryCategory.Hero && Dice.InRange(i.RollRange, roll)).Name, app.Show());
        // Typing 16 over the random roll asks for a count of further injuries; one more injury
        // typed as 11 makes the row show Dead above its own D66 entry.
        Type(app, "entry D66", "16");
        Type(app, Line(app, "entry", "Multiple injuries"), "1");
        Type(app, Line(app, "entry", "Injury 1"), "11");
        Assert.Contains("Dead", app.Show().Split("entry D66")[0]);
        Next(app);

        Assert.Contains("Warriors (3/3)", app.Show());
        // The henchman row takes a D6 instead of a D66. A 1 marks the one figure that was out of
        // action as dead, and the roster later shows the group at 2 figures and still active.
        Type(app, "entry D6", "1");
        Next(app);
        // Experience is typed per row, 2 for the captain and 1 for the henchmen, giving the 22 and
        // 1 the roster keeps; the recap then shows the rating falling from 60 to 46, the value
        // Finish stores.
        Type(app, Line(app, "entry", "Mercenary Captain"), "2");
        Type(app, Line(app, "entry", "Warrior"), "1");
        Next(app, 2);

        var recap = app.Show();
        Assert.Contains("Gunther: +2 XP, Leg wound", recap);
        Assert.Contains("Hans: Multiple injuries, Dead", recap);
        Assert.Contains("Warriors: +1 XP, Dead", recap);
        Assert.Contains("Warband rating: 60 → 46", recap);
        Tap(app, "Finish");

        Start();
        var warriors = DataStore.Current!.Warriors;
        Assert.False(DataStore.Current.GameInProgress);
        Assert.Equal((22, "Leg wound"), (warriors[0].Experience, Assert.Single(warriors[0].Injuries).Item.Name));
        Assert.Equal(WarriorStatus.Dead, warriors[1].Status);
        Assert.Equal((2, 1, WarriorStatus.Active), (warriors[2].Count, warriors[2].Experience, warriors[2].Status));
        Assert.Equal(46, DataStore.Current.Rating);
    }

    /// <summary>
    /// A D66 of 65 sells the captain to the pits. On the fight step the first checkbox is ticked,
    /// and the treasury shown at the rare-items step has gone from 100 to 150; Finish keeps that
    /// treasury and 22 XP.
    /// </summary>
    [Fact]
    public void A_warrior_sold_to_the_pits_fights_and_a_win_pays()
    {
        var app = Open();
        Next(app, 2);
        Toggle(app, Line(app, "[ ]", "Gunther"));
        Next(app);
        Type(app, "entry D66", "65");
        Next(app);
        var pit = app.Show();
        Assert.Contains("Sold to the pits", pit);
        Assert.Contains("Pit fighter", pit);
        Next(app);
        Assert.Contains("Enter a D66 roll from the table.", app.Show());
        Toggle(app, Line(app, "[ ]"));
        // Next would pass over the rare-items step because its prompt is in OtherParts, so this
        // loop taps until that prompt shows and reads the treasury there.
        do Tap(app, "Next"); while (!app.Show().Contains("Roll to find rare items."));
        Assert.Contains("Treasury: 150 gc", app.Show());
        Next(app, 2);
        Tap(app, "Finish");

        Assert.Equal(150, DataStore.Current!.Treasury);
        Assert.Equal(22, DataStore.Current.Warriors[0].Experience);
    }

    /// <summary>
    /// Text that is not a number shows an error and holds the wizard on its step; valid gains then
    /// lead to an advance roll and to a henchman promotion.
    /// </summary>
    [Fact]
    public void Experience_is_validated_and_earns_advances_and_a_promotion()
    {
        var app = Open();
        var warband = DataStore.Current!;
        Next(app, 3);
        Type(app, Line(app, "entry", "Champion"), "abc");
        Assert.Contains("Enter a whole number.", app.Show());
        // Next is refused while the entry is invalid, so the experience prompt is still shown.
        Next(app);
        Assert.Contains("Add the experience each warrior earned.", app.Show());

        // The champion's 8 XP plus 3 reaches the advance at 11, so a 2D6 entry appears; a 7 offers
        // a choice of stat, and picking WS raises it from 4 to 5.
        Type(app, Line(app, "entry", "Champion"), "3");
        Assert.Contains("Advance at 11 XP", app.Show());
        Type(app, Line(app, "entry 2D6"), "7");
        Pick(app, Line(app, "picker", "+1 WS / +1 BS"), "WS");
        Type(app, Line(app, "entry", "Warrior"), "2");
        // The henchmen's 2D6 of 10 leads to the new-hero step, where the promoted figure is named,
        // given two skill lists and its own advance rolls, while the rest of the group rolls 5.
        Type(app, Line(app, "entry 2D6", "Warrior"), "10");
        Next(app);
        Assert.Contains("Name the new hero and choose two skill lists.", app.Show());
        Type(app, "Name of the new hero", "Otto");
        Pick(app, "First skill category", "Combat");
        Pick(app, "Second skill category", "Speed");
        Type(app, Line(app, "entry 2D6", "Hero advance"), "8");
        Type(app, Line(app, "entry D6", "Hero advance"), "5");
        Type(app, Line(app, "entry 2D6", "Rest of the group"), "5");
        Next(app, 2);
        Assert.Contains("Hans: +3 XP, +1 WS", app.Show());
        Tap(app, "Finish");

        // The new hero is stored as a separate warrior with 2 XP and Ld 1, and the group is left
        // at 2 figures with S raised from 3 to 4.
        var otto = warband.Warriors.Single(w => w.Name == "Otto");
        Assert.Equal((5, 11), (warband.Warriors[1].Stats.WS, warband.Warriors[1].Experience));
        Assert.Equal((WarriorKind.Hero, 1, 2), (otto.Kind, otto.Stats.Ld, otto.Experience));
        Assert.Equal([Core.Models.Library.SkillCategory.Combat, Core.Models.Library.SkillCategory.Speed], otto.SkillCategories);
        Assert.Equal((2, 4, 0), (warband.Warriors[2].Count, warband.Warriors[2].Stats.S, warband.Warriors[2].Stats.Ld));
    }

    /// <summary>
    /// After Defeat, tapping the captain's chip opens a dialog with his type and kit. Tapping the
    /// sword stacks a second dialog, so two dialog headers show, and two Back presses close both.
    /// </summary>
    [Fact]
    public void A_warrior_chip_opens_its_recap_and_exit_keeps_the_progress()
    {
        var app = Open();
        Pick(app, "picker", "Defeat");
        Next(app, 2);
        Tap(app, "Gunther");
        var recap = app.Show().Split("== dialog")[1];
        Assert.Contains("Mercenary Captain", recap);
        Assert.Contains("Sword", recap);
        Tap(app, "Sword");
        Assert.Equal(2, Regex.Matches(app.Show(), "== dialog").Count);
        app.Back();
        app.Back();

        // Exit leaves without finishing: reopening the route returns to the out-of-action step and
        // the game is still in progress.
        Tap(app, "Exit");
        Assert.DoesNotContain("== End of game", app.Show());
        app.Go("endofgame");
        Assert.Contains("Out of action", app.Show());
        Assert.True(DataStore.Current!.GameInProgress);
    }

    /// <summary>
    /// WarriorOutcomeRow is used directly, without the wizard pages, to check each follow-up roll
    /// an injury can ask for and what Finish writes on the warrior and on the warband.
    /// </summary>
    [Fact]
    public void Injury_follow_ups_ask_for_their_rolls_and_are_written_on_the_warrior()
    {
        var (_, warband) = Game();
        var hero = warband.Warriors[0];
        var row = new WarriorOutcomeRow(hero, warband) { IsOutOfAction = true, ManualRoll = "16" };
        // A 16 needs a count of further injuries, so the row is invalid until one is given; a
        // count of 6 creates six sub-rows.
        Assert.False(row.Validate());
        row.MultipleInjuryCountRoll = "6";
        Assert.Equal(6, row.MultipleInjuryRolls.Count);
        var (deep, madness, hatred, captured) = (row.MultipleInjuryRolls[0], row.MultipleInjuryRolls[1], row.MultipleInjuryRolls[2], row.MultipleInjuryRolls[3]);
        (row.MultipleInjuryRolls[4].ManualRoll, row.MultipleInjuryRolls[5].ManualRoll, row.ExperienceGainedText) = ("36", "66", "2");
        (deep.ManualRoll, deep.DeepWoundSubRoll) = ("35", "5");
        // Each kind of sub-row has its own extra entry and error. A deep-wound sub-roll of 5 is
        // refused and 2 means two games missed, a madness branch of 5 yields frenzy, a hatred
        // needs a target name, and a ransom must be a number.
        Assert.NotNull(deep.DeepWoundRollError);
        deep.DeepWoundSubRoll = "2";
        Assert.Equal("Misses the next 2 games.", deep.DeepWoundConfirmationText);
        (madness.ManualRoll, madness.InjuryBranchSubRoll) = ("24", "5");
        Assert.Equal("frenzy", Assert.Single(madness.InjuryBranchSpecialRules).Id);
        (hatred.ManualRoll, hatred.HatredSubRoll) = ("56", "2");
        Assert.False(hatred.Validate());
        hatred.HatredTargetFreeTextInput = "Black Wolf";
        (captured.ManualRoll, captured.IsRansomed, captured.RansomAmount) = ("61", true, "lots");
        Assert.NotNull(captured.CapturedChoiceError);
        captured.RansomAmount = "30";
        Assert.True(row.Rolls.All(r => r.Validate()));

        // A separate row with 65 goes to the pit fight, whose reroll refuses 41 and, with 11,
        // leaves the warrior dead.
        var pits = new WarriorOutcomeRow(warband.Warriors[1], warband) { IsOutOfAction = true, ManualRoll = "65" };
        pits.PitFight.Reroll.ManualRoll = "41";
        Assert.False(pits.PitFight.Reroll.Validate());
        pits.PitFight.Reroll.ManualRoll = "11";
        Assert.True(pits.IsDead);

        // Finish writes the sub-row results: the three named injuries, two games to miss, the
        // hatred, the 30 gc ransom taking the treasury from 100 to 70, 23 XP from 20, and an empty
        // kit while the hero stays active.
        row.Finish(warband);
        Assert.Equal(["Madness", "Frenzy", "Bitter enmity"], hero.Injuries.Select(i => i.Item.Name));
        Assert.Equal((2, "Black Wolf", 70, 23), (hero.GamesToMiss, Assert.Single(hero.Hatreds), warband.Treasury, hero.Experience));
        Assert.Equal((WarriorStatus.Active, 0), (hero.Status, hero.Equipment.Count));
        // A later row with no injury still runs Finish, which counts the missed games down from 2
        // to 1.
        new WarriorOutcomeRow(hero, warband).Finish(warband);
        Assert.Equal(1, hero.GamesToMiss);
        // A 23 with a branch roll of 4 gives the champion one game to miss.
        new WarriorOutcomeRow(warband.Warriors[1], warband) { IsOutOfAction = true, ManualRoll = "23", InjuryBranchSubRoll = "4" }.Finish(warband);
        Assert.Equal(1, warband.Warriors[1].GamesToMiss);
    }
}
