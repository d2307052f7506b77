using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Shared.Models;

/// <summary>Which equipment items an exploration outcome offers for a category (converter parameters).</summary>
public static class EndOfGameSearchableProviders
{
    public static Func<EquipmentCategory, IEnumerable<EquipmentItem>> ByCategory { get; } =
        category => DataStore.EquipmentItems.Where(i => i.Category == category);

    /// <summary>The items of the category that carry the "blessed" special rule.</summary>
    public static Func<EquipmentCategory, IEnumerable<EquipmentItem>> BlessedByCategory { get; } =
        category => ByCategory(category).Where(i => i.SpecialRules.Any(r => r.Id == "blessed"));
}
