/*
 * Backs the read-only card of a warband archetype. Tab selects one of five panes, 0 to 4, and each
 * change raises the five Is…Tab flags that the view binds to; the tab commands just set Tab. The
 * other members expose the archetype's lists and formatted values. Every per-kind detail command
 * forwards to the base's single ShowDetailCommand.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit;

/// <summary>A warband archetype's card in five tabs: general, rules, magic, equipment lists, warriors.</summary>
public partial class WarbandArchetypeDetailDialogViewModel(WarbandArchetype item) : LibraryDetailDialogViewModel<WarbandArchetype>(item)
{
    /// <summary>
    /// Starts at 0, the General tab. The commands below are the only setters here, and each sets
    /// one fixed value.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsGeneralTab), nameof(IsRulesTab), nameof(IsMagicTab), nameof(IsEquipmentTab), nameof(IsWarriorsTab))]
    public partial int Tab { get; set; }

    public bool IsGeneralTab => Tab == 0;
    public bool IsRulesTab => Tab == 1;
    public bool IsMagicTab => Tab == 2;
    public bool IsEquipmentTab => Tab == 3;
    public bool IsWarriorsTab => Tab == 4;

    public bool HasSpecialRules => Item.SpecialRules.Count > 0;
    public bool HasMagicSchools => Item.MagicSchools.Count > 0;
    public string GradeLabel => Label(Item.Grade);
    /// <summary>
    /// Count shows 0 or a negative limit as a dash, so an unset minimum of 0 reads "–" while 12
    /// reads "12".
    /// </summary>
    public string MinWarriorsDisplay => Count(Item.MinWarriors);
    public string MaxWarriorsDisplay => Count(Item.MaxWarriors);
    public LoadingState Loading { get; } = new();
    public List<EquipmentList> EquipmentLists => Item.EquipmentLists;
    public List<WarriorArchetype> Warriors => Item.Warriors;

    /// <summary>
    /// These are four names for one command, so each tab's chips can bind under their own name
    /// while the base opens whichever entry is passed.
    /// </summary>
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
    public ICommand ShowMagicSchoolDetailCommand => ShowDetailCommand;
    public ICommand ShowEquipmentListDetailCommand => ShowDetailCommand;
    public ICommand ShowWarriorDetailCommand => ShowDetailCommand;

    /// <summary>A limit, or a dash when it is not set.</summary>
    public static string Count(int limit) => limit > 0 ? limit.ToString() : "–";

    [RelayCommand] private void ShowGeneralTab() => Tab = 0;
    [RelayCommand] private void ShowRulesTab() => Tab = 1;
    [RelayCommand] private void ShowMagicTab() => Tab = 2;
    [RelayCommand] private void ShowEquipmentTab() => Tab = 3;
    [RelayCommand] private void ShowWarriorsTab() => Tab = 4;
}
