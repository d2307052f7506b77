/*
 * Shows one warrior's recap in a dialog by reading each property from the given WarriorOutcomeRow
 * on every access. Chip taps of every kind go to ShowDetail, which hands the chip to
 * EndOfGamePageViewModel.ShowChipDetail.
 */
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>A warrior's full profile, read-only, from its chip in any step; its chips open their details.</summary>
public partial class WarriorRecapDialogViewModel(WarriorOutcomeRow row) : DialogViewModel<bool>
{
    public string Title => row.Name;
    public string ArchetypeName => row.ArchetypeName;
    public Warrior Warrior => row.Warrior;
    public bool HasEquipment => row.HasEquipment;
    public bool HasSkills => row.HasSkills;
    public List<SpecialRule> SpecialRules => row.SpecialRules;

    [RelayCommand]
    private Task ShowDetail(object? chip) => EndOfGamePageViewModel.ShowChipDetail(chip);

    /// <summary>
    /// All five per-kind properties return the same command instance. Chip templates can bind by
    /// kind while every tap shares one handler.
    /// </summary>
    public IAsyncRelayCommand ShowEquipmentDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowSkillDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowSpellDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowMutationDetailCommand => ShowDetailCommand;
}
