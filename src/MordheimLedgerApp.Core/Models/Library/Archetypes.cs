/*
 * Library models for warrior and warband archetypes, with properties that raise change
 * notifications. Properties marked Ref point at entries kept in their own library lists. They are
 * written as ids and linked again after loading, so an archetype holds the shared entries rather
 * than copies.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models.Warbands;
using MordheimLedgerApp.Core.Services.Library;

namespace MordheimLedgerApp.Core.Models.Library;

/// <summary>A kind of warrior a warband may recruit. Category gives its role.</summary>
public partial class WarriorArchetype : ProfileItem
{
    /// <summary>
    /// The three Category values; a new archetype starts as Henchmen.
    /// </summary>
    public const string Captains = "Captains", Heroes = "Heroes", Henchmen = "Henchmen";

    [ObservableProperty] public partial string Category { get; set; } = Henchmen;
    [ObservableProperty] public partial string? Limitation { get; set; }
    [ObservableProperty] public partial string WarbandName { get; set; } = "";
    [ObservableProperty] public partial int Cost { get; set; }
    [ObservableProperty] public partial int MinCount { get; set; }
    [ObservableProperty] public partial int MaxCount { get; set; }
    [ObservableProperty] public partial int StartingExperience { get; set; }
    [ObservableProperty] public partial int StartingGroup { get; set; }
    [ObservableProperty] public partial bool IsDramatisPersonae { get; set; }
    [ObservableProperty] public partial bool IsSpellcaster { get; set; }
    [ObservableProperty] public partial bool IsLargeCreature { get; set; }
    [ObservableProperty] public partial bool CanBuyMutations { get; set; }
    [ObservableProperty] public partial bool MustStartWithMutation { get; set; }
    /// <summary>
    /// The only flag that defaults to true.
    /// </summary>
    [ObservableProperty] public partial bool CanUseEquipment { get; set; } = true;
    [ObservableProperty] public partial bool NeverGainsExperience { get; set; }
    [Ref] public EquipmentList? EquipmentList { get; set; }
    [Ref] public RacialProfile? RacialProfile { get; set; }
    /// <summary>
    /// These rules' CostMultiplier values scale EffectiveCost. Cost 15 with multipliers 1.5 and
    /// null gives 15 × 1.5 × 1 = 22.5, which is truncated to 22. With no rules, the cost is
    /// unchanged.
    /// </summary>
    [Ref] public List<SpecialRule> SpecialRules { get; set; } = [];

    /// <summary>Cost times the cost multipliers of its special rules.</summary>
    public int? EffectiveCost => (int)(Cost * SpecialRules.Aggregate(1.0, (m, r) => m * (r.CostMultiplier ?? 1)));
}

public partial class WarbandArchetype : LibraryItem
{
    [ObservableProperty] public partial WarbandGrade Grade { get; set; }
    [Ref] public Race? Race { get; set; }
    [ObservableProperty] public partial int StartingTreasury { get; set; }
    [ObservableProperty] public partial int MinWarriors { get; set; }
    [ObservableProperty] public partial int MaxWarriors { get; set; }
    [Ref] public List<WarriorArchetype> Warriors { get; set; } = [];
    [Ref] public List<EquipmentList> EquipmentLists { get; set; } = [];
    [Ref] public List<SpecialRule> SpecialRules { get; set; } = [];
    [Ref] public List<MagicSchool> MagicSchools { get; set; } = [];
}
