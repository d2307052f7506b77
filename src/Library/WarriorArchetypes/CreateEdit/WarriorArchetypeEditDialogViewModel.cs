/*
 * Backs the create-and-edit dialog for a warrior archetype. Most properties read and write the
 * wrapped Item at once, but movement is kept as text in MovementInput and written into Item.Stats
 * only when Save runs. The equipment list and racial profile are picked by name from the
 * DataStore, and special rules go through an EntryList.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models.Library;
using WarriorArchetype = MordheimLedgerApp.Core.Models.Library.WarriorArchetype;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

/// <summary>
/// Edits a warrior archetype (a copy, or a new one) in three tabs. Save raises SaveRequested with it.
/// Setting IsOpen shows the dialog (true) or closes it (false); DismissRequested tells it has closed.
/// </summary>
public partial class WarriorArchetypeEditDialogViewModel(WarriorArchetype item, bool isNew = false) : LibraryEditDialogViewModel<WarriorArchetype>(item, isNew)
{
    public event Action<WarriorArchetype>? SaveRequested;

    /// <summary>Raised with the dialog's result once it has closed.</summary>
    public event Action<bool>? DismissRequested;

    /// <summary>
    /// Its generated change hook, OnIsOpenChanged, turns each change into an open or a close of the
    /// dialog.
    /// </summary>
    [ObservableProperty]
    public partial bool IsOpen { get; set; }

    /// <summary>
    /// The values 0, 1 and 2 match the ShowGeneralTab, ShowProfileTab and ShowRulesTab commands,
    /// and each change re-raises all three tab flags.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsGeneralTab), nameof(IsProfileTab), nameof(IsRulesTab))]
    public partial int Tab { get; set; }

    public bool IsGeneralTab => Tab == 0;
    public bool IsProfileTab => Tab == 1;
    public bool IsRulesTab => Tab == 2;

    public List<string> EquipmentListOptions { get; } = [.. DataStore.EquipmentLists.Select(l => l.Name)];

    public string? SelectedEquipmentListLabel
    {
        get => Item.EquipmentList?.Name;
        // The name is looked up again on every set. With duplicate names the first match wins, and
        // a name with no match stores the default. This setter raises no change notification.
        set => Item.EquipmentList = DataStore.EquipmentLists.FirstOrDefault(l => l.Name == value);
    }

    public List<string> RacialProfileOptions { get; } = [.. DataStore.RacialProfiles.Select(p => p.Name)];

    public string? SelectedRacialProfileLabel
    {
        get => Item.RacialProfile?.Name;
        set => Item.RacialProfile = DataStore.RacialProfiles.FirstOrDefault(p => p.Name == value);
    }

    [ObservableProperty]
    public partial string? MovementInput { get; set; } = item.MovementDisplay;

    /// <summary>Captains and heroes, against henchmen.</summary>
    public bool IsHero
    {
        get => Item.Category != WarriorArchetype.Henchmen;
        set
        {
            // Without this check, setting true on a Captain would demote it to Heroes. For
            // example, with Category Captains, setting true returns at once, while setting false
            // stores Henchmen and turns IsChief false, so both notifications are raised.
            if (value == IsHero)
                return;
            Item.Category = value ? WarriorArchetype.Heroes : WarriorArchetype.Henchmen;
            OnPropertyChanged();
            OnPropertyChanged(nameof(IsChief));
        }
    }

    /// <summary>The leader: a hero of the Captains.</summary>
    public bool IsChief
    {
        get => Item.Category == WarriorArchetype.Captains;
        // The set is ignored for henchmen, so only a hero can become chief, and setting false
        // turns a Captain back into a Hero.
        set { if (IsHero) Item.Category = value ? WarriorArchetype.Captains : WarriorArchetype.Heroes; }
    }

    public bool IsSpellcaster { get => Item.IsSpellcaster; set => Item.IsSpellcaster = value; }
    public bool IsLargeCreature { get => Item.IsLargeCreature; set => Item.IsLargeCreature = value; }
    public bool CanUseEquipment { get => Item.CanUseEquipment; set => Item.CanUseEquipment = value; }
    public bool NeverGainsExperience { get => Item.NeverGainsExperience; set => Item.NeverGainsExperience = value; }

    public EntryList<SpecialRule> SpecialRules { get; } = new(item.SpecialRules, DataStore.SpecialRules);
    public ICommand ShowSpecialRuleDetailCommand => SpecialRules.OpenCommand;
    public ICommand AddSpecialRuleCommand => SpecialRules.PickCommand;
    public ICommand RemoveSpecialRuleCommand => SpecialRules.DropCommand;

    [RelayCommand] private void ShowGeneralTab() => Tab = 0;
    [RelayCommand] private void ShowProfileTab() => Tab = 1;
    [RelayCommand] private void ShowRulesTab() => Tab = 2;

    /// <summary>
    /// Movement goes into the stats before the base save, even when a name error then keeps
    /// SaveRequested from firing.
    /// </summary>
    protected override void Save()
    {
        ApplyMovement(Item.Stats, MovementInput);
        base.Save();
        if (NameError is null)
            SaveRequested?.Invoke(Item);
    }

    partial void OnIsOpenChanged(bool value)
    {
        // Open is started without being awaited, so the setter returns while the dialog is still
        // showing.
        if (value)
            _ = Open();
        else
            Close(false);
    }

    /// <summary>
    /// The dialog is built around this view model, and whatever ShowAsync returns is passed to
    /// DismissRequested.
    /// </summary>
    private async Task Open() => DismissRequested?.Invoke(await new WarriorArchetypeEditDialog(this).ShowAsync());
}
