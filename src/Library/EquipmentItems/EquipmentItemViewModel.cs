/*
 * Equipment list with two modes: plain library browsing, and buying, where ShowQuantityStepper and
 * Budget are set when the view model is created. Show groups rows by category label and then
 * always calls Count. Count recomputes each row's stepper buttons, the selection flag and the gold
 * left. With the stepper on, Picked returns each item as many times as its quantity. The category
 * filter sets SelectedCategoryLabel and reruns Show over all rows.
 */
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

    /// <summary>
    /// Starts at All, so every category is shown until a filter is picked.
    /// </summary>
    [ObservableProperty]
    public partial string SelectedCategoryLabel { get; set; } = All;

    /// <summary>Quantities to buy; the library itself shows none.</summary>
    public bool ShowQuantityStepper { get; set; }

    /// <summary>Buying: the gold there is to spend; none in the library.</summary>
    public int? Budget { get; init; }

    public bool ShowBudget => Budget is not null;

    /// <summary>
    /// Gold left after spending: a budget of 100 with 35 spent shows Gold(65). Without a budget the
    /// text is empty.
    /// </summary>
    public string BudgetDisplay => Budget is { } budget ? Gold(budget - Spent) : "";

    public bool AllowCreate { get; init; }

    public bool IsCategoryLocked { get; init; }

    /// <summary>
    /// Sums quantity times cost over all rows, not only the shown group, so items in filtered-out
    /// categories still count against the budget.
    /// </summary>
    private int Spent => Rows.Sum(r => r.Quantity * r.Item.Cost);

    protected override List<EquipmentItem> Items => DataStore.EquipmentItems;

    protected override EquipmentItemRow CreateRow(EquipmentItem item) => new(item);

    protected override void Show(IEnumerable<EquipmentItemRow> rows)
    {
        // The fourth argument is true only when the All filter is active.
        EquipmentItemGroups = Groups(rows, r => Label(r.Item.Category), SelectedCategoryLabel, SelectedCategoryLabel == All);
        // Count runs after every regrouping, so the stepper states and the budget text always
        // match the rows just shown.
        Count();
    }

    /// <summary>Bought, each item as often as its quantity.</summary>
    protected override IEnumerable<EquipmentItem> Picked() =>
        ShowQuantityStepper ? Rows.SelectMany(r => Enumerable.Repeat(r.Item, r.Quantity)) : base.Picked();

    [RelayCommand]
    private void IncrementQuantity(EquipmentItemRow row) => Count(row, 1);

    [RelayCommand]
    private void DecrementQuantity(EquipmentItemRow row) => Count(row, -1);

    /// <summary>Changes a quantity; no item dearer than the gold left can be added.</summary>
    private void Count(EquipmentItemRow? row = null, int step = 0)
    {
        // Without a row, Count changes no quantity and only refreshes. With a row, the step is
        // applied first and the row stays selected only while its quantity is above 0; for
        // example, 1 minus 1 gives 0 and deselects it.
        if (row is not null)
            row.IsSelected = (row.Quantity += step) > 0;
        // With no Budget, the int? subtraction yields null, and int.MaxValue then enables every
        // increment. With budget 100 and 80 spent, left is 20: an item costing 25 can't be
        // incremented, one costing 20 can.
        var left = Budget - Spent;
        foreach (var r in Rows)
            (r.CanDecrement, r.CanIncrement) = (r.Quantity > 0, r.Item.Cost <= (left ?? int.MaxValue));
        // Recomputed from all rows, so a change in any category updates the selection state.
        HasSelectedRows = Rows.Any(r => r.IsSelected);
        OnPropertyChanged(nameof(BudgetDisplay));
    }

    protected override DialogContent<bool> DetailDialog(EquipmentItem item) => new EquipmentItemDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(EquipmentItem item, bool isNew) => new EquipmentItemEditDialog(new(item, isNew));

    [RelayCommand]
    private async Task SelectCategory()
    {
        // A null result means no label was chosen; the filter and the grouping stay as they were.
        if (await FilterAsync("EquipmentItemCategoryPh", Labels<EquipmentCategory>()) is not { } label)
            return;
        SelectedCategoryLabel = label;
        Show(Rows);
    }
}

public partial class EquipmentItemRow(EquipmentItem item) : LibraryRow<EquipmentItem>(item)
{
    [ObservableProperty]
    public partial int Quantity { get; set; }

    [ObservableProperty]
    public partial bool CanDecrement { get; set; }

    [ObservableProperty]
    public partial bool CanIncrement { get; set; }

    public object? CategoryIcon => new EquipmentCategoryIconConverter().Convert(Item.Category, typeof(string), null, CultureInfo.InvariantCulture);
    public string CategoryIconFont => "RpgAwesome";
    public string NameDisplay => Item.Name;
    public string CostDisplay => Gold(Item.Cost);
}
