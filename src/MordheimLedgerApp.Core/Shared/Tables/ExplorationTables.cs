using System.Text.RegularExpressions;
using MordheimLedgerApp.Shared.Foundation;

namespace MordheimLedgerApp.Shared.Tables;

/// <summary>
/// The exploration figures the library does not hold: the dice, the shards a dice total finds, the
/// wyrdstone sale chart, and dice written "2D6", "D3", "D6*10" or as a plain number.
/// </summary>
public static partial class ExplorationTables
{
    public const string Die = "D6", RareItemDice = "2D6", VeteranDice = "D6";

    /// <summary>One exploration die per hero, this many more after a victory.</summary>
    public const int VictoryDice = 1;

    /// <summary>The dice totals from which one more shard is found: 1-5 one, 6-11 two, ..., 36+ seven.</summary>
    public static readonly int[] ShardTotals = [1, 6, 12, 18, 25, 31, 36];

    /// <summary>The gold for 1 to 8 shards sold at once, by warband size: 1-3, 4-6, 7-9, 10-12, 13-15, 16+ warriors.</summary>
    public static readonly int[][] SaleChart =
    [
        [45, 40, 35, 30, 30, 25], [60, 55, 50, 45, 40, 35], [75, 70, 65, 60, 55, 50], [90, 80, 70, 65, 60, 55],
        [110, 100, 90, 80, 70, 65], [120, 110, 100, 90, 80, 70], [145, 135, 120, 110, 100, 90], [155, 145, 135, 120, 110, 100],
    ];

    public static int Shards(int total) => ShardTotals.Count(t => total >= t);

    /// <summary>The chart column (0-5) of a warband of this many warriors.</summary>
    public static int SizeColumn(int warriors) => Math.Clamp((warriors - 1) / 3, 0, 5);

    [GeneratedRegex(@"^(\d*)D(\d)(?:\*(\d+))?$")]
    private static partial Regex DiceText();

    private static (int Count, int Sides, int Times) Split(string dice) =>
        DiceText().Match(dice) is { Success: true } m
            ? (m.Groups[1].Value is { Length: > 0 } n ? int.Parse(n) : 1, int.Parse(m.Groups[2].Value), m.Groups[3].Value is { Length: > 0 } t ? int.Parse(t) : 1)
            : (0, 0, int.Parse(dice));

    public static int Roll(string dice)
    {
        var (count, sides, times) = Split(dice);
        return count == 0 ? times : Enumerable.Range(0, count).Sum(_ => (Dice.D6() - 1) * sides / 6 + 1) * times;
    }

    /// <summary>The typed value if the dice can give it, else null.</summary>
    public static int? Parse(string dice, string? text)
    {
        var (count, sides, times) = Split(dice);
        return int.TryParse(text, out var n) && (count == 0 ? n == times : n >= count * times && n <= count * sides * times && n % times == 0) ? n : null;
    }
}
