using System.Collections.ObjectModel;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Interfaces;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;

namespace MordheimLedgerApp.Core.Models;

/// <summary>
/// A warrior of a warband, or a henchman group of Count figures. Library entries it has (skills,
/// equipment, ...) are copies, so the roster keeps them when the library changes. The long stat
/// names of the warrior editor read and write the one stat line.
/// </summary>
public partial class Warrior : ObservableObject, IHasStats
{
    public Guid Id { get; set; } = Guid.NewGuid();
    [ObservableProperty] public partial string Name { get; set; } = "";
    /// <summary>Id of the warrior archetype, hired sword or dramatis persona it was hired as.</summary>
    public string ArchetypeId { get; set; } = "";
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsHero))] public partial WarriorKind Kind { get; set; }
    [ObservableProperty] public partial WarriorStatus Status { get; set; }
    [ObservableProperty] public partial int Count { get; set; } = 1;
    [ObservableProperty] public partial int StartingCost { get; set; }
    [ObservableProperty] public partial int Experience { get; set; }
    [ObservableProperty] public partial bool GainsExperience { get; set; } = true;
    [ObservableProperty] public partial bool CanUseEquipment { get; set; } = true;
    /// <summary>The next games the warrior misses (a deep wound, or a wound that misses the next game); each finished game he missed counts one down.</summary>
    [ObservableProperty] public partial int GamesToMiss { get; set; }
    /// <summary>Misses the next game (a file that only says so: that one game).</summary>
    public bool IsSick { get => GamesToMiss > 0; set => GamesToMiss = value ? Math.Max(GamesToMiss, 1) : 0; }
    [ObservableProperty] public partial bool IsHostileThisBattle { get; set; }
    [ObservableProperty] public partial EquipmentItem? Animal { get; set; }
    public WarriorStats Stats { get; set; } = new();
    public List<WarriorEquipment> Equipment { get; set; } = [];
    public ObservableCollection<WarriorSkill> Skills { get; set; } = [];
    public List<WarriorInjury> Injuries { get; set; } = [];
    public List<WarriorSpell> Spells { get; set; } = [];
    public List<WarriorMutation> Mutations { get; set; } = [];
    /// <summary>Whom the warrior hates (a warband archetype's name or free text).</summary>
    public List<string> Hatreds { get; set; } = [];
    /// <summary>The skill lists a promoted henchman chose.</summary>
    public List<SkillCategory> SkillCategories { get; set; } = [];

    [JsonIgnore] public bool IsHero { get => Kind == WarriorKind.Hero; set => Kind = value ? WarriorKind.Hero : WarriorKind.Henchman; }
    public string MovementDisplay => $"{Stats.M}\"";
    [JsonIgnore] public int WeaponSkill { get => Stats.WS; set => Stats.WS = value; }
    [JsonIgnore] public int BallisticSkill { get => Stats.BS; set => Stats.BS = value; }
    [JsonIgnore] public int Strength { get => Stats.S; set => Stats.S = value; }
    [JsonIgnore] public int Toughness { get => Stats.T; set => Stats.T = value; }
    [JsonIgnore] public int Wounds { get => Stats.W; set => Stats.W = value; }
    [JsonIgnore] public int Initiative { get => Stats.I; set => Stats.I = value; }
    [JsonIgnore] public int Attacks { get => Stats.A; set => Stats.A = value; }
    [JsonIgnore] public int Leadership { get => Stats.Ld; set => Stats.Ld = value; }
    [JsonIgnore] public int ArmourSave { get => Stats.Save; set => Stats.Save = value; }
    [JsonIgnore] public int UpkeepCost { get => Stats.Upkeep; set => Stats.Upkeep = value; }
}

/// <summary>A copy of a library entry that a warrior has; its chip shows the entry's name.</summary>
public abstract class WarriorItem<T> where T : LibraryItem, new()
{
    public T Item { get; set; } = new();
    /// <summary>The entry's name, which a chip of the item shows.</summary>
    public string Name => Item.Name;
    public override string ToString() => Item.Name;
}

public class WarriorSkill : WarriorItem<Skill>;
public class WarriorEquipment : WarriorItem<EquipmentItem>;
public class WarriorInjury : WarriorItem<Injury>;
public class WarriorSpell : WarriorItem<Spell>;
public class WarriorMutation : WarriorItem<Mutation>;
