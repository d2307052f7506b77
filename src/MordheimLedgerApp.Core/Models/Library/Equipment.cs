using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Services.Library;

namespace MordheimLedgerApp.Core.Models.Library;

/// <summary>An item of equipment. Animals also carry a stat line; Movement is its M.</summary>
public partial class EquipmentItem : ProfileItem
{
    [ObservableProperty] public partial EquipmentCategory Category { get; set; }
    [ObservableProperty] public partial int Cost { get; set; }
    [ObservableProperty] public partial int? Rarity { get; set; }
    [ObservableProperty] public partial int? CostRandomMax { get; set; }
    /// <summary>Paid in wyrdstone shards instead of gold.</summary>
    [ObservableProperty] public partial int? ShardCost { get; set; }
    [JsonIgnore] public int Movement { get => Stats.M; set => Stats.M = value; }
    [Ref] public List<SpecialRule> SpecialRules { get; set; } = [];
    [Ref] public List<WarbandArchetype> RestrictedWarbands { get; set; } = [];
    [Ref] public List<WarriorArchetype> RestrictedWarriors { get; set; } = [];
}

/// <summary>The items a group of warriors may buy.</summary>
public partial class EquipmentList : LibraryItem
{
    [Ref] public List<EquipmentItem> Items { get; set; } = [];
}
