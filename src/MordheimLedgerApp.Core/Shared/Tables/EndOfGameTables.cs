using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Shared.Foundation;

namespace MordheimLedgerApp.Shared.Tables;

/// <summary>An advance table row: one gain (a stat, "Skill" or "Promotion"), or two stats won by a D6 (1-3 / 4-6) or chosen.</summary>
public sealed record Advance(string Range, string[] Gains, bool Choose = false);

/// <summary>
/// The post-battle figures that the library does not hold: dice, experience thresholds, advance
/// tables, the follow-ups of injury results (by library id) and the pit fighter.
/// </summary>
public static class EndOfGameTables
{
    public const string HeroInjuryDice = "D66", HenchmanInjuryDice = "D6", MultipleInjuriesDice = "D6", DeepWoundDice = "D3",
        HatredDice = "D6", BranchDice = "D6", AdvanceDice = "2D6";

    // Injury results with a follow-up.
    public const string Dead = "dead", HenchmanDead = "henchman-dead", MultipleInjuries = "multiple-injuries", DeepWound = "deep-wound",
        Captured = "captured", Hatred = "hatred", SoldToThePits = "sold-to-the-pits", Robbed = "robbed", SurvivesAgainstTheOdds = "survives-against-odds";

    /// <summary>Branch results after which the hero misses the next game.</summary>
    public static readonly string[] MissesNextGame = ["arm-light", "smashed-leg-rest"];

    /// <summary>Results that leave no lasting injury on the warrior's card.</summary>
    public static readonly string[] NotKept =
        [Dead, HenchmanDead, MultipleInjuries, DeepWound, Captured, SoldToThePits, Robbed, "full-recovery", SurvivesAgainstTheOdds, "henchman-survives"];

    /// <summary>The hatred target by D6: the text key of the free-text prompt, or null for a warband archetype.</summary>
    public static readonly (string Range, string? Prompt)[] HatredTargets =
        [("1-3", "EndOfGameHatredWarriorPh"), ("4", "EndOfGameHatredLeaderPh"), ("5", "EndOfGameHatredWarbandPh"), ("6", null)];

    /// <summary>A win in the pits; a loss costs the warrior his weapons and armour.</summary>
    public const int PitFightGold = 50, PitFightExperience = 2;
    /// <summary>Survives against the odds: experience won.</summary>
    public const int SurvivorExperience = 1;
    /// <summary>After a lost pit fight the warrior rolls again for death or injury: only rolls up to this count.</summary>
    public const int PitRerollMax = 35;
    public static readonly EquipmentCategory[] LostInThePits = [EquipmentCategory.CloseCombat, EquipmentCategory.Missile, EquipmentCategory.Blackpowder, EquipmentCategory.Armour];

    public static DramatisPersona PitFighter() => new()
    {
        Name = "Pit fighter",
        Stats = new() { M = 4, WS = 4, BS = 3, S = 4, T = 3, W = 1, I = 4, A = 1, Ld = 7 },
        StartingEquipment = [.. DataStore.EquipmentItems.Where(i => i.Id is "flail" or "helmet" or "light-armour")],
    };

    /// <summary>The experience totals at which heroes and henchman groups gain an advance.</summary>
    public static readonly int[] HeroThresholds = [2, 4, 6, 8, 11, 14, 17, 20, 24, 28, 32, 36, 41, 46, 51, 57, 63, 69, 76, 83, 90],
        HenchmanThresholds = [2, 5, 9, 14];

    /// <summary>A promotion needs a free hero place.</summary>
    public const int MaxHeroes = 6;

    /// <summary>The warband rating counts each warrior and each point of experience.</summary>
    public const int RatingPerWarrior = 5;

    /// <summary>A figure added to a henchman group pays this much per experience point of the group.</summary>
    public const int TopUpSurchargePerExperience = 2;

    public static readonly Advance[] HeroAdvances =
    [
        new("2-5", ["Skill"]), new("6", ["S", "A"]), new("7", ["WS", "BS"], true), new("8", ["I", "Ld"]), new("9", ["W", "T"]), new("10-12", ["Skill"]),
    ];

    public static readonly Advance[] HenchmanAdvances =
    [
        new("2-4", ["I"]), new("5", ["S"]), new("6-7", ["BS", "WS"], true), new("8", ["A"]), new("9", ["Ld"]), new("10-12", ["Promotion"]),
    ];

    public static int Roll(string dice) => dice switch
    {
        "D66" => Dice.D66(),
        "2D6" => Dice.D6() + Dice.D6(),
        "D3" => (Dice.D6() + 1) / 2,
        _ => Dice.D6(),
    };

    /// <summary>The typed roll if it is one the dice can give, else null.</summary>
    public static int? Parse(string dice, string? text) => int.TryParse(text, out var n) && dice switch
    {
        "D66" => n / 10 is >= 1 and <= 6 && n % 10 is >= 1 and <= 6,
        "2D6" => n is >= 2 and <= 12,
        "D3" => n is >= 1 and <= 3,
        _ => n is >= 1 and <= 6,
    } ? n : null;
}
