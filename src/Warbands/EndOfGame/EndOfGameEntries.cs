using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame
{
    /// <summary>A captured enemy: the name the user gives it.</summary>
    public partial class CapturedEnemyEntry(string label) : ObservableObject
    {
        public string Label { get; } = label;
        [ObservableProperty] public partial string? Name { get; set; }
    }
}

namespace MordheimLedgerApp.Features.Warbands.CreateEdit
{
    /// <summary>An equipment item picked for the warband; its chip shows the item.</summary>
    public class EquipmentPick(EquipmentItem item)
    {
        public EquipmentItem Item { get; } = item;
        public string Name => Item.Name;
    }
}
