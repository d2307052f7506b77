/*
 * Read-only card for a dramatis persona: it turns the persona's fields into display strings and
 * lists, and the fee kind decides which cost rows appear. Every chip command points at the base
 * ShowDetailCommand. Starting equipment is the exception: it is shown as grouped quantity chips,
 * so it needs its own command that opens the item inside the chip.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae.CreateEdit;

public partial class DramatisPersonaDetailDialogViewModel(DramatisPersona item) : LibraryDetailDialogViewModel<DramatisPersona>(item)
{
    public string FeeKindDisplay => Label(Item.FeeKind);
    /// <summary>
    /// HasHireCost is false only for UpkeepOnly and HasUpkeep only for HireOnly, so any other fee
    /// kind shows both costs.
    /// </summary>
    public bool HasHireCost => Item.FeeKind != FeeKind.UpkeepOnly;
    public bool HasUpkeep => Item.FeeKind != FeeKind.HireOnly;
    public string MovementDisplay => Item.MovementDisplay;
    /// <summary>
    /// Built once, when the view model is created, from the constructor's item; it is get-only, so
    /// it is not rebuilt afterwards.
    /// </summary>
    public List<EquipmentQuantityChip> StartingEquipment { get; } = EquipmentQuantityChip.Group(item.StartingEquipment);
    public List<MagicSchool> MagicSchools => Item.MagicSchools;
    public List<EquipmentItem> AlternativePaymentItems => Item.AlternativePaymentItems;
    public List<WarbandArchetype> RestrictedWarbands => Item.RestrictedWarbands;
    public string RestrictedWarbandsHeaderText => RestrictedWarbandsHeader(Item.RestrictedWarbands);
    public ICommand ShowSkillDetailCommand => ShowDetailCommand;
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
    public ICommand ShowMagicSchoolDetailCommand => ShowDetailCommand;
    public ICommand ShowAlternativePaymentItemDetailCommand => ShowDetailCommand;
    public ICommand ShowWarbandDetailCommand => ShowDetailCommand;

    /// <summary>
    /// Passes chip.Item rather than the chip to LibraryDetails.ShowAsync, so the card that opens is
    /// the equipment item's own.
    /// </summary>
    [RelayCommand]
    private Task ShowStartingEquipmentDetail(EquipmentQuantityChip chip) => LibraryDetails.ShowAsync(chip.Item);
}
