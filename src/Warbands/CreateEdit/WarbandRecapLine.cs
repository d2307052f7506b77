/*
 * Pairs a recap title with details text, which may be empty.
 */
namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public sealed record WarbandRecapLine(string Title, string Details)
{
    /// <summary>
    /// Details of length zero count as absent.
    /// </summary>
    public bool HasDetails => Details.Length > 0;
}
