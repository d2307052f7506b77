using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>A warrior type of the warband and its recruits: a name slot per hero, or groups of henchmen.</summary>
public partial class WarriorRecruitRow(WarriorArchetype archetype) : ObservableObject
{
    public WarriorArchetype Archetype { get; } = archetype;
    public bool IsHero => Archetype.Category != WarriorArchetype.Henchmen;
    public string Label => $"{Archetype.Name} ({Archetype.EffectiveCost} {Strings.Get("LibGoldCrownsAbbr")})";

    /// <summary>The figures recruited.</summary>
    [ObservableProperty]
    public partial int Count { get; set; }

    public ObservableCollection<HenchmanGroupDraft> HenchmanGroupDrafts { get; } = [];
    public ObservableCollection<WarriorNameSlot> NameSlots { get; } = [];
    public IEnumerable<RecruitSlot> Slots => IsHero ? NameSlots : HenchmanGroupDrafts;
}

/// <summary>
/// A recruit's name and kit as drafted: a new one, or the stored warrior it edits (Source). A henchman
/// group's figures share the kit.
/// </summary>
public partial class RecruitSlot : ObservableObject
{
    public RecruitSlot(WarriorArchetype archetype, Warrior? kit = null)
    {
        Archetype = archetype;
        Name = kit?.Name ?? "";
        Equipment = new(kit?.Equipment ?? []);
        Skills = new(kit?.Skills ?? []);
        Spells = new(kit?.Spells ?? []);
        Mutations = new(kit?.Mutations ?? []);
        Injuries = new(kit?.Injuries ?? []);
        Equipment.CollectionChanged += (_, _) => OnPropertyChanged(nameof(EquipmentSummary));
    }

    public WarriorArchetype Archetype { get; }
    public Warrior? Source { get; init; }

    [ObservableProperty]
    public partial string Name { get; set; }

    /// <summary>The kit tabs show for every recruit.</summary>
    public bool ShowTabsView => true;

    public ObservableCollection<WarriorEquipment> Equipment { get; }
    public ObservableCollection<WarriorSkill> Skills { get; }
    public ObservableCollection<WarriorSpell> Spells { get; }
    public ObservableCollection<WarriorMutation> Mutations { get; }
    public ObservableCollection<WarriorInjury> Injuries { get; }
    public string EquipmentSummary => string.Join(", ", Equipment);

    /// <summary>The gold one figure costs: its type and what is bought for it.</summary>
    public int Cost => (Archetype.EffectiveCost ?? 0) + Equipment.Sum(e => e.Item.Cost) + Mutations.Sum(m => m.Item.Cost);

    /// <summary>Writes the name and kit onto the warrior.</summary>
    public virtual Warrior Apply(Warrior warrior)
    {
        warrior.Name = Name;
        warrior.Equipment = [.. Equipment];
        warrior.Skills = [.. Skills];
        warrior.Spells = [.. Spells];
        warrior.Mutations = [.. Mutations];
        warrior.Injuries = [.. Injuries];
        return warrior;
    }
}

public partial class HenchmanGroupDraft(WarriorArchetype archetype, Warrior? kit = null) : RecruitSlot(archetype, kit)
{
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSplit))]
    public partial int Count { get; set; } = 1;

    public bool CanSplit => Count > 1;

    public override Warrior Apply(Warrior warrior)
    {
        warrior.Count = Count;
        return base.Apply(warrior);
    }
}

public class WarriorNameSlot(WarriorArchetype archetype, Warrior? kit = null) : RecruitSlot(archetype, kit)
{
    public string DisplayLabel => Archetype.Name;
}

public partial class HiredSwordRecruitRow(HiredSword hiredSword) : ObservableObject
{
    public HiredSword HiredSword { get; } = hiredSword;
    public Warrior? Source { get; init; }

    [ObservableProperty]
    public partial string Name { get; set; } = "";
}
