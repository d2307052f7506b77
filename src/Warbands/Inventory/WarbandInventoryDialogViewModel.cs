using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands.Inventory;

/// <summary>
/// The warband's stash: sell an item (its sell value goes to the treasury) or give it to a warrior.
/// Each change is saved; the dialog closes with whether anything changed.
/// </summary>
public partial class WarbandInventoryDialogViewModel(Warband warband) : DialogViewModel<bool>
{
    private bool _changed;

    public string Title => Strings.Get("WarbandInventory");

    public ObservableCollection<WarbandEquipment> Inventory { get; } = [.. warband.Inventory];

    [RelayCommand]
    private void Sell(WarbandEquipment entry)
    {
        warband.Treasury += entry.SellValue;
        Take(entry);
    }

    [RelayCommand]
    private async Task Equip(WarbandEquipment entry)
    {
        var carriers = warband.Warriors.Where(w => w.Status == WarriorStatus.Active && w.CanUseEquipment).ToList();
        var chosen = await new ActionSheetDialog(new(Strings.Get("InventoryEquipTitle"), Strings.Get("ActionCancel"),
            [.. carriers.Select(w => new ActionSheetOption(w.Name))])).ShowAsync();
        if (chosen < 0)
            return;
        carriers[chosen].Equipment.Add(new WarriorEquipment { Item = entry.Item });
        Take(entry);
    }

    protected override void Cancel() => Close(_changed);

    /// <summary>One of the entry leaves the stash.</summary>
    private void Take(WarbandEquipment entry)
    {
        if (--entry.Quantity == 0)
        {
            warband.Inventory.Remove(entry);
            Inventory.Remove(entry);
        }
        StorageService.Save();
        _changed = true;
    }
}
