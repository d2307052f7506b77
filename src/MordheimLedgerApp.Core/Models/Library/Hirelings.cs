using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Services.Library;

namespace MordheimLedgerApp.Core.Models.Library;

/// <summary>A mercenary a warband may hire for a fee and an upkeep (the Upkeep of its stat line).</summary>
public partial class HiredSword : ProfileItem
{
    [ObservableProperty] public partial int HireCost { get; set; }
    [JsonIgnore] public int Upkeep { get => Stats.Upkeep; set => Stats.Upkeep = value; }
    [ObservableProperty] public partial int BaseRating { get; set; }
    /// <summary>The skill lists it may learn from.</summary>
    public List<SkillCategory> SkillCategories { get; set; } = [];
    [Ref] public List<EquipmentItem> StartingEquipment { get; set; } = [];
    [Ref] public List<SpecialRule> SpecialRules { get; set; } = [];
    [Ref] public List<MagicSchool> MagicSchools { get; set; } = [];
    [Ref] public List<WarbandArchetype> RestrictedWarbands { get; set; } = [];
}

/// <summary>
/// A famous fighter a warband may hire. A pair is hired as one: it has a PairDescription and the
/// profiles of its members.
/// </summary>
public partial class DramatisPersona : ProfileItem
{
    [ObservableProperty] public partial FeeKind FeeKind { get; set; }
    [ObservableProperty] public partial int HireCost { get; set; }
    [JsonIgnore] public int Upkeep { get => Stats.Upkeep; set => Stats.Upkeep = value; }
    [ObservableProperty] public partial int RatingBonus { get; set; }
    [ObservableProperty] public partial bool IsWanderer { get; set; }
    [ObservableProperty] public partial bool RequiresRatingDisadvantage { get; set; }
    [ObservableProperty] public partial string? PairDescription { get; set; }
    public string Movement => MovementDisplay;
    public List<DramatisPersona> Profiles { get; set; } = [];
    [Ref] public List<Skill> Skills { get; set; } = [];
    [Ref] public List<SpecialRule> SpecialRules { get; set; } = [];
    [Ref] public List<EquipmentItem> StartingEquipment { get; set; } = [];
    /// <summary>Items it takes instead of cash payment.</summary>
    [Ref] public List<EquipmentItem> AlternativePaymentItems { get; set; } = [];
    [Ref] public List<MagicSchool> MagicSchools { get; set; } = [];
    [Ref] public List<WarbandArchetype> RestrictedWarbands { get; set; } = [];
}
