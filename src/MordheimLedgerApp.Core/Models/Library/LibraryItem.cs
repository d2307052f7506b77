using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Interfaces;

namespace MordheimLedgerApp.Core.Models.Library;

/// <summary>
/// An entry of the content library. Ids of shipped entries are readable words; new entries get a
/// fresh one. The name is the entry's text wherever it is shown as a chip.
/// </summary>
public abstract partial class LibraryItem : ObservableObject
{
    public string Id { get; set; } = Guid.NewGuid().ToString("N");
    [ObservableProperty] public partial string Name { get; set; } = "";
    [ObservableProperty] public partial string? Description { get; set; }
    public string? ImagePath { get; set; }

    internal string Key => $"{GetType().Name}:{Id}";

    public override string ToString() => Name;
}

/// <summary>A library entry with a stat line (the stat row and the profile editors show it).</summary>
public abstract class ProfileItem : LibraryItem, IHasStats
{
    public WarriorStats Stats { get; set; } = new();
    public string MovementDisplay => $"{Stats.M}\"";
}

/// <summary>The stat line of every profile; Upkeep is the gold paid after each game.</summary>
public partial class WarriorStats : ObservableObject
{
    [ObservableProperty] public partial int M { get; set; }
    [ObservableProperty] public partial int WS { get; set; }
    [ObservableProperty] public partial int BS { get; set; }
    [ObservableProperty] public partial int S { get; set; }
    [ObservableProperty] public partial int T { get; set; }
    [ObservableProperty] public partial int W { get; set; }
    [ObservableProperty] public partial int I { get; set; }
    [ObservableProperty] public partial int A { get; set; }
    [ObservableProperty] public partial int Ld { get; set; }
    [ObservableProperty] public partial int Save { get; set; }
    [ObservableProperty] public partial int Upkeep { get; set; }
}

public enum SkillCategory { Combat, Shooting, Academic, Strength, Speed }

public enum EquipmentCategory { CloseCombat, Missile, Blackpowder, Armour, Miscellaneous, Animal }

/// <summary>Hero serious injuries (d66), henchman injuries (d6), and the d6 follow-up rolls of an injury.</summary>
public enum InjuryCategory { Hero, Henchman, Branch }

/// <summary>What a dramatis persona charges: a hire fee, an upkeep after each game, or both.</summary>
public enum FeeKind { HireAndUpkeep, HireOnly, UpkeepOnly }
