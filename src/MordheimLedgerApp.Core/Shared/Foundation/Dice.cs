namespace MordheimLedgerApp.Shared.Foundation;

public static class Dice
{
    public static int D6() => Random.Shared.Next(1, 7);

    /// <summary>Two dice read as tens and units, 11 to 66.</summary>
    public static int D66() => D6() * 10 + D6();

    /// <summary>Whether a roll falls in a range written "21-25" or "22".</summary>
    public static bool InRange(string range, int roll)
    {
        var ends = range.Split('-');
        return int.TryParse(ends[0], out var low) && int.TryParse(ends[^1], out var high) && roll >= low && roll <= high;
    }
}
