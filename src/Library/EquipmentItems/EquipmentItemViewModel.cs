using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Converters;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.EquipmentItems.CreateEdit;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.EquipmentItems;

/// <summary>The equipment, grouped by category; the filter shows one category.</summary>
public partial class EquipmentItemViewModel : LibraryListViewModel<EquipmentItem, EquipmentItemRow>
{
    [ObservableProperty]
    public partial List<LibraryGroup<EquipmentItemRow>> EquipmentItemGroups { get; set; } = [];

    [ObservableProperty]
    public partial string SelectedCategoryLabel { get; set; } = All;

    /// <summary>Quantities to buy; the library itself shows none.</summary>
    public bool ShowQuantityStepper { get; set; }

    protected override List<EquipmentItem> Items => DataStore.EquipmentItems;

    protected override EquipmentItemRow CreateRow(EquipmentItem item) => new(item);

    protected override void Show(IEnumerable<EquipmentItemRow> rows) =>
        EquipmentItemGroups = Groups(rows, r => Label(r.Item.Category), SelectedCategoryLabel, SelectedCategoryLabel == All);

    protected override DialogContent<bool> DetailDialog(EquipmentItem item) => new EquipmentItemDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(EquipmentItem item, bool isNew) => new EquipmentItemEditDialog(new(item, isNew));

    [RelayCommand]
    private async Task SelectCategory()
    {
        if (await FilterAsync("EquipmentItemCategoryPh", Labels<EquipmentCategory>()) is not { } label)
            return;
        SelectedCategoryLabel = label;
        Show(Rows);
    }
}

public class EquipmentItemRow(EquipmentItem item) : LibraryRow<EquipmentItem>(item)
{
    public object? CategoryIcon => new EquipmentCategoryIconConverter().Convert(Item.Category, typeof(string), null, CultureInfo.InvariantCulture);
    public string CategoryIconFont => "RpgAwesome";
    public string NameDisplay => Item.Name;
    public string CostDisplay => Gold(Item.Cost);
}
