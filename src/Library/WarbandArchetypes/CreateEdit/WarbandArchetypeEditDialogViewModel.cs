/*
 * Backs the edit dialog of a warband archetype. Tab drives both the tab view and the wizard: each
 * change raises the tab flags, the step label and the step bounds, and Back and Next move it by
 * one. Grade and race are edited as labels mapped to and from the archetype. The four lists go
 * through EntryList helpers over the archetype's list and the matching library list. Equipment
 * lists and warriors open their own edit dialogs.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Models.Warbands;
using MordheimLedgerApp.Features.Library.EquipmentLists.CreateEdit;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit;

/// <summary>
/// Edits a warband archetype in five tabs; a new one is made in steps, the tabs in turn. Its equipment
/// lists and warriors are library entries of their own: their dialogs save them to the library at once.
/// </summary>
public partial class WarbandArchetypeEditDialogViewModel(WarbandArchetype item, bool isNew) : LibraryEditDialogViewModel<WarbandArchetype>(item, isNew)
{
    /// <summary>
    /// Fixed at construction: a new archetype opens as a wizard, an existing one in free tabs.
    /// </summary>
    public bool IsWizardMode { get; } = isNew;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsGeneralTab), nameof(IsRulesTab), nameof(IsMagicTab), nameof(IsEquipmentTab), nameof(IsWarriorsTab))]
    [NotifyPropertyChangedFor(nameof(StepLabel), nameof(CanGoBack), nameof(IsLastStep))]
    public partial int Tab { get; set; }

    public bool IsGeneralTab => Tab == 0;
    public bool IsRulesTab => Tab == 1;
    public bool IsMagicTab => Tab == 2;
    public bool IsEquipmentTab => Tab == 3;
    public bool IsWarriorsTab => Tab == 4;
    /// <summary>
    /// Shown one-based, so Tab 0 reads "1 / 5" and Tab 4 reads "5 / 5".
    /// </summary>
    public string StepLabel => $"{Tab + 1} / 5";
    public bool CanGoBack => Tab > 0;
    /// <summary>
    /// Tab 4, the warriors tab, is the wizard's last step; CanGoBack is false only on tab 0 or
    /// below.
    /// </summary>
    public bool IsLastStep => Tab == 4;

    public List<string> GradeOptions { get; } = Labels<WarbandGrade>();

    public string SelectedGradeLabel
    {
        get => Label(Item.Grade);
        // The picked label is parsed back into the enum and written straight to the archetype.
        set => Item.Grade = Parse<WarbandGrade>(value);
    }

    public List<string> RaceOptions { get; } = [.. DataStore.Races.Select(r => r.Name)];

    public string? SelectedRaceLabel
    {
        get => Item.Race?.Name;
        // Looks up the race by name. The first race with that name wins, and a null or unknown
        // name sets Race to null.
        set => Item.Race = DataStore.Races.FirstOrDefault(r => r.Name == value);
    }

    public LoadingState Loading { get; } = new();

    /// <summary>
    /// Built from the archetype's own list and the library's full list of the same kind. The
    /// command properties below only rename its commands for the view's bindings.
    /// </summary>
    public EntryList<SpecialRule> SpecialRules { get; } = new(item.SpecialRules, DataStore.SpecialRules);
    public ICommand ShowSpecialRuleDetailCommand => SpecialRules.OpenCommand;
    public ICommand AddSpecialRuleCommand => SpecialRules.PickCommand;
    public ICommand RemoveSpecialRuleCommand => SpecialRules.DropCommand;

    public EntryList<MagicSchool> MagicSchools { get; } = new(item.MagicSchools, DataStore.MagicSchools);
    public ICommand ShowMagicSchoolDetailCommand => MagicSchools.OpenCommand;
    public ICommand AddMagicSchoolCommand => MagicSchools.PickCommand;
    public ICommand RemoveMagicSchoolCommand => MagicSchools.DropCommand;

    public EntryList<EquipmentList> EquipmentLists { get; } = new(item.EquipmentLists, DataStore.EquipmentLists);
    public ICommand RemoveEquipmentListCommand => EquipmentLists.DropCommand;

    public EntryList<WarriorArchetype> Warriors { get; } = new(item.Warriors, DataStore.WarriorArchetypes);
    public ICommand RemoveWarriorCommand => Warriors.DropCommand;

    [RelayCommand] private void ShowGeneralTab() => Tab = 0;
    [RelayCommand] private void ShowRulesTab() => Tab = 1;
    [RelayCommand] private void ShowMagicTab() => Tab = 2;
    [RelayCommand] private void ShowEquipmentTab() => Tab = 3;
    [RelayCommand] private void ShowWarriorsTab() => Tab = 4;
    /// <summary>
    /// Each steps by one; CanGoBack and IsLastStep report the ends, 0 and 4.
    /// </summary>
    [RelayCommand] private void Back() => Tab--;
    [RelayCommand] private void Next() => Tab++;

    /// <summary>
    /// Opens an existing list's own dialog with isNew false. Its result is not used, because the
    /// list is already attached.
    /// </summary>
    [RelayCommand]
    private Task EditEquipmentList(EquipmentList list) => LibraryEntries.EditAsync(list, false, DataStore.EquipmentLists, EquipmentListDialog);

    [RelayCommand]
    private async Task AddEquipmentList()
    {
        var list = new EquipmentList();
        // Only a confirmed dialog attaches the new list to the archetype; a cancelled one leaves
        // the archetype unchanged.
        if (await LibraryEntries.EditAsync(list, true, DataStore.EquipmentLists, EquipmentListDialog))
            EquipmentLists.Add(list);
    }

    [RelayCommand]
    private Task EditWarrior(WarriorArchetype warrior) => LibraryEntries.EditAsync(warrior, false, DataStore.WarriorArchetypes, WarriorDialog);

    [RelayCommand]
    private async Task AddWarrior()
    {
        // The new warrior takes the archetype's current Name as its WarbandName before its dialog
        // opens.
        var warrior = new WarriorArchetype { WarbandName = Item.Name };
        if (await LibraryEntries.EditAsync(warrior, true, DataStore.WarriorArchetypes, WarriorDialog))
            Warriors.Add(warrior);
    }

    /// <summary>A missing name shows on the General tab.</summary>
    protected override void Save()
    {
        // The base save runs first. If it leaves NameError set, the dialog jumps back to tab 0,
        // where the name is entered, which also moves the wizard back to its first step.
        base.Save();
        if (NameError is not null)
            Tab = 0;
    }

    /// <summary>
    /// Factories handed to EditAsync so it can build each entry's dialog around a fresh edit view
    /// model.
    /// </summary>
    private static EquipmentListEditDialog EquipmentListDialog(EquipmentList list, bool isNew) => new(new(list, isNew));

    private static WarriorArchetypeEditDialog WarriorDialog(WarriorArchetype warrior, bool isNew) => new(new(warrior, isNew));
}
