using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Core.Models;

/// <summary>A stored warband: its roster (dead and retired warriors stay listed), stash and history.</summary>
public partial class Warband : ObservableObject
{
    public Guid Id { get; set; } = Guid.NewGuid();
    [ObservableProperty] public partial string Name { get; set; } = "";
    /// <summary>Id of the warband archetype it was created from.</summary>
    public string ArchetypeId { get; set; } = "";
    [ObservableProperty] public partial int Treasury { get; set; }
    [ObservableProperty] public partial int WyrdstoneShards { get; set; }
    [ObservableProperty] public partial int Rating { get; set; }
    [ObservableProperty] public partial string? NextGameNote { get; set; }
    [ObservableProperty] public partial bool GameInProgress { get; set; }
    /// <summary>The next exploration may reroll one die.</summary>
    public bool ExplorationReroll { get; set; }
    public List<Warrior> Warriors { get; set; } = [];
    public List<WarbandEquipment> Inventory { get; set; } = [];
    public List<HistoryEntry> History { get; set; } = [];
}

/// <summary>A stash entry: items the warband owns that no warrior carries. Sold at half their cost.</summary>
public partial class WarbandEquipment : ObservableObject
{
    public EquipmentItem Item { get; set; } = new();
    [ObservableProperty] public partial int Quantity { get; set; } = 1;
    public string Name => Item.Name;
    public int SellValue => Item.Cost / 2;
    public bool IsSellable => SellValue > 0;
}

public class HistoryEntry
{
    public DateTime Date { get; set; } = DateTime.Now;
    public string Text { get; set; } = "";
}
