/*
 * Read-only card for an equipment item: its category, cost and rarity become display text, and the
 * warband, warrior and special-rule chips all use the base ShowDetailCommand.
 */
using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Localization;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.EquipmentItems.CreateEdit;

public class EquipmentItemDetailDialogViewModel(EquipmentItem item) : LibraryDetailDialogViewModel<EquipmentItem>(item)
{
    public string CategoryLabel => Label(Item.Category);
    /// <summary>
    /// A set CostRandomMax makes the cost a range: Cost 10 with max 40 gives "10-" followed by
    /// Gold(40); without it the text is Gold(Cost).
    /// </summary>
    public string CostDisplay => Item.CostRandomMax is { } max ? $"{Item.Cost}-{Gold(max)}" : Gold(Item.Cost);
    /// <summary>
    /// A null Rarity shows the localized common text instead of a number.
    /// </summary>
    public string RarityDisplay => Item.Rarity?.ToString() ?? Strings.Get("EquipmentItemCommon");
    public bool IsAnimalCategory => Item.Category == EquipmentCategory.Animal;
    public List<WarbandArchetype> RestrictedWarbands => Item.RestrictedWarbands;
    public string RestrictedWarbandsHeaderText => RestrictedWarbandsHeader(Item.RestrictedWarbands);
    public List<WarriorArchetype> RestrictedWarriors => Item.RestrictedWarriors;
    public List<SpecialRule> DisplayedSpecialRules => Item.SpecialRules;
    public ICommand ShowWarbandDetailCommand => ShowDetailCommand;
    public ICommand ShowWarriorDetailCommand => ShowDetailCommand;
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
}
