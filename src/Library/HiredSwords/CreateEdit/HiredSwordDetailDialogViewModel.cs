/*
 * Read-only card for a hired sword: its movement, its allowed skill categories as one joined line,
 * magic schools, starting equipment as grouped quantity chips, and the warband restriction. Chips
 * use the base ShowDetailCommand, except equipment, which opens the item inside the chip.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit;

public partial class HiredSwordDetailDialogViewModel(HiredSword item) : LibraryDetailDialogViewModel<HiredSword>(item)
{
    public string MovementDisplay => Item.MovementDisplay;
    /// <summary>
    /// Each category is mapped to its label and joined with ", "; with no categories the text is
    /// empty.
    /// </summary>
    public string AllowedSkillCategoriesText => string.Join(", ", Item.SkillCategories.Select(c => Label(c)));
    public List<MagicSchool> MagicSchools => Item.MagicSchools;
    /// <summary>
    /// Grouped once when the view model is created; it is get-only and not rebuilt.
    /// </summary>
    public List<EquipmentQuantityChip> StartingEquipment { get; } = EquipmentQuantityChip.Group(item.StartingEquipment);
    public List<WarbandArchetype> RestrictedWarbands => Item.RestrictedWarbands;
    public string RestrictedWarbandsHeaderText => RestrictedWarbandsHeader(Item.RestrictedWarbands);
    public ICommand ShowMagicSchoolDetailCommand => ShowDetailCommand;
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
    public ICommand ShowWarbandDetailCommand => ShowDetailCommand;

    /// <summary>
    /// Unwraps the chip so the card opened is the equipment item's own.
    /// </summary>
    [RelayCommand]
    private Task ShowStartingEquipmentDetail(EquipmentQuantityChip chip) => LibraryDetails.ShowAsync(chip.Item);
}
