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
