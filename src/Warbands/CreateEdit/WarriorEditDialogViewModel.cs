/*
 * Edits a copy of a stored warrior in a tabbed dialog and writes it back into the warband's
 * roster. The constructor copies the warrior and pairs the copy with its archetype in a single
 * RecruitSlot. The inherited add commands fill that slot, and the list properties here expose its
 * lists. Save lets the slot apply its lists to the copy and swaps the result in for the stored
 * warrior. Nothing reaches the stored warrior or storage before Save or Delete runs.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>
/// Edits a copy of one warrior of a warband: Save puts it in the stored one's place, Delete removes the
/// stored one; both write the roster.
/// </summary>
public partial class WarriorEditDialogViewModel : RecruitKitViewModel
{
    private readonly Warband _warband;
    private readonly Warrior _stored;
    private readonly RecruitSlot _kit;

    public WarriorEditDialogViewModel(Warband warband, Warrior warrior)
    {
        _warband = warband;
        _stored = warrior;
        Item = DataStore.Copy(warrior);
        // An unknown ArchetypeId gets an empty archetype, so the rule list and flags below still
        // have an archetype to read from.
        _kit = new(DataStore.WarriorArchetypes.ById(warrior.ArchetypeId) ?? new(), Item);
    }

    public string Title => _stored.Name;
    public Warrior Item { get; }

    public string MovementInput
    {
        get => Item.Stats.M.ToString();
        // Text that is not a whole number leaves M as it was: typing "5a" keeps the old value and
        // the field shows it again on the next read.
        set => Item.Stats.M = int.TryParse(value, out var m) ? m : Item.Stats.M;
    }

    public List<SpecialRule> SpecialRules => _kit.Archetype.SpecialRules;
    public ObservableCollection<WarriorEquipment> Equipment => _kit.Equipment;
    public ObservableCollection<WarriorSkill> Skills => _kit.Skills;
    public ObservableCollection<WarriorInjury> Injuries => _kit.Injuries;
    public ObservableCollection<WarriorSpell> Spells => _kit.Spells;
    public ObservableCollection<WarriorMutation> Mutations => _kit.Mutations;
    /// <summary>
    /// A warrior that already has spells keeps the spell tab even when its archetype cannot cast,
    /// so those spells stay visible; the mutation flag below works the same way.
    /// </summary>
    public bool IsSpellcaster => _kit.Archetype.IsSpellcaster || Spells.Count > 0;
    public bool IsMutant => _kit.Archetype.CanBuyMutations || Mutations.Count > 0;

    /// <summary>A warrior that uses no equipment keeps what it has.</summary>
    public ICommand? RemoveEquipmentCommandOrNull => Item.CanUseEquipment ? RemoveEquipmentCommand : null;

    [ObservableProperty]
    public partial int Tab { get; set; }

    public bool IsProfilTab => Tab == 0;
    public bool IsEquipmentTab => Tab == 1;
    public bool IsSkillsTab => Tab == 2;
    public bool IsInjuriesTab => Tab == 3;
    public bool IsSpellsTab => Tab == 4;
    public bool IsMutationsTab => Tab == 5;

    /// <summary>
    /// The base class's add methods work on these slots; this dialog only ever has the one
    /// warrior's slot.
    /// </summary>
    protected override IEnumerable<RecruitSlot> Slots => [_kit];
    /// <summary>
    /// Falls back to every magic school when the warband's archetype is not found or lists no
    /// schools.
    /// </summary>
    protected override IEnumerable<MagicSchool> Schools => DataStore.WarbandArchetypes.ById(_warband.ArchetypeId)?.MagicSchools ?? DataStore.MagicSchools;

    /// <summary>
    /// An empty property name tells bindings that every property changed, which refreshes all six
    /// tab flags in one notification.
    /// </summary>
    partial void OnTabChanged(int value) => OnPropertyChanged(string.Empty);

    [RelayCommand] private void ShowProfilTab() => Tab = 0;
    [RelayCommand] private void ShowEquipmentTab() => Tab = 1;
    [RelayCommand] private void ShowSkillsTab() => Tab = 2;
    [RelayCommand] private void ShowInjuriesTab() => Tab = 3;
    [RelayCommand] private void ShowSpellsTab() => Tab = 4;
    [RelayCommand] private void ShowMutationsTab() => Tab = 5;

    [RelayCommand] private Task AddEquipment() => AddEquipmentTo(_kit);
    [RelayCommand] private Task AddSkill() => AddSkillTo(_kit);
    [RelayCommand] private Task AddInjury() => AddInjuryTo(_kit);
    [RelayCommand] private Task AddSpell() => AddSpellTo(_kit);
    [RelayCommand] private Task AddMutation() => AddMutationTo(_kit);

    [RelayCommand] private Task ShowSpecialRuleDetail(SpecialRule rule) => LibraryDetails.ShowAsync(rule);
    [RelayCommand] private Task ShowAnimalDetail() => Item.Animal is { } animal ? LibraryDetails.ShowAsync(animal) : Task.CompletedTask;
    [RelayCommand] private void ClearAnimal() => Item.Animal = null;

    /// <summary>
    /// A cancelled choice gives null and keeps the current animal; only ClearAnimal removes it.
    /// </summary>
    [RelayCommand]
    private async Task SelectAnimal() =>
        Item.Animal = await Choose("WarriorAnimalHeading", DataStore.EquipmentItems.Where(e => e.Category == EquipmentCategory.Animal)) ?? Item.Animal;

    [RelayCommand]
    private void Save()
    {
        // The roster receives what Apply returns rather than the copy itself, so the slot is given
        // the name typed into the copy first.
        _kit.Name = Item.Name;
        // Replaces at the stored warrior's index so the roster order stays the same; the stored
        // warrior must still be in the list, because IndexOf gives -1 otherwise and the list
        // indexer then throws.
        _warband.Warriors[_warband.Warriors.IndexOf(_stored)] = _kit.Apply(Item);
        StorageService.Save();
        Close(true);
    }

    [RelayCommand]
    private void Delete()
    {
        // Removes the stored instance; the edited copy was never in the roster.
        _warband.Warriors.Remove(_stored);
        StorageService.Save();
        Close(true);
    }
}
