using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Services.Library;

namespace MordheimLedgerApp.Core.Models.Library;

public partial class SpecialRule : LibraryItem
{
    [ObservableProperty] public partial double? CostMultiplier { get; set; }
    [ObservableProperty] public partial string? Abbreviation { get; set; }
    [ObservableProperty] public partial int? Rarity { get; set; }
    [ObservableProperty] public partial string? Group { get; set; }
}

public partial class Skill : LibraryItem
{
    [ObservableProperty] public partial SkillCategory Category { get; set; }
    [Ref] public List<WarbandArchetype> RestrictedWarbands { get; set; } = [];
    [Ref] public List<WarriorArchetype> RestrictedWarriors { get; set; } = [];
}

public partial class Race : LibraryItem;

/// <summary>The highest values a warrior of a race can reach.</summary>
public partial class RacialProfile : ProfileItem;

/// <summary>An injury table entry. A Branch entry is a result of the follow-up roll of its Parent.</summary>
public partial class Injury : LibraryItem
{
    [ObservableProperty] public partial InjuryCategory Category { get; set; }
    /// <summary>The rolls that give this entry, e.g. "21-25" or "22".</summary>
    [ObservableProperty] public partial string RollRange { get; set; } = "";
    [Ref] public Injury? Parent { get; set; }
    [Ref] public List<SpecialRule> SpecialRules { get; set; } = [];
}

public partial class Mutation : LibraryItem
{
    [ObservableProperty] public partial int Cost { get; set; }
    [ObservableProperty] public partial string? Group { get; set; }
    [Ref] public List<WarbandArchetype> RestrictedWarbands { get; set; } = [];
}

/// <summary>A special result of the exploration dice.</summary>
public partial class ExplorationOutcome : LibraryItem
{
    /// <summary>The matching dice that give it, e.g. "11" for a double one, "666" for a triple six.</summary>
    [ObservableProperty] public partial string Roll { get; set; } = "";
    /// <summary>The finds (Shards, Gold, Item) need the leader to roll a D6 of at most this stat ("T"), and a double on two more dice (Double).</summary>
    public string? Test { get; set; }
    public bool Double { get; set; }
    public int Shards { get; set; }
    /// <summary>Gold, Quantity of Item and Experience (shared out among the heroes): a number or dice ("D6*10", "D3").</summary>
    public string? Gold { get; set; }
    [Ref] public EquipmentItem? Item { get; set; }
    public string? Quantity { get; set; }
    public string? Experience { get; set; }
    /// <summary>One found on a D6: the n-th (the last for higher rolls).</summary>
    [Ref] public List<EquipmentItem> Artefacts { get; set; } = [];
    /// <summary>Finds checked one by one.</summary>
    public List<ExplorationCheck> Checks { get; set; } = [];
    /// <summary>The warband's cheapest henchman joins for free; a figure may join a henchman group, its equipment paid; hired swords join for free; a weapon is blessed; the next exploration may reroll a die.</summary>
    public bool Henchman { get; set; }
    public bool EquippedHenchman { get; set; }
    public int HiredSwords { get; set; }
    public bool Blessing { get; set; }
    public bool Reroll { get; set; }
}

/// <summary>A find of an exploration outcome: found on a D6 of Threshold or more (0: always); an item of Category (blessed ones if Blessed) is chosen.</summary>
public class ExplorationCheck
{
    public string Name { get; set; } = "";
    public int Threshold { get; set; }
    public EquipmentCategory? Category { get; set; }
    public bool Blessed { get; set; }
}

public partial class MagicSchool : LibraryItem
{
    /// <summary>The school's spells; each is picked by its roll.</summary>
    public List<Spell> Spells { get; set; } = [];
}

public partial class Spell : LibraryItem
{
    [ObservableProperty] public partial int RollValue { get; set; }
    [ObservableProperty] public partial int? Difficulty { get; set; }
    [Ref] public MagicSchool? MagicSchool { get; set; }
}
