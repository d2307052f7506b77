/*
 * Library list of hired swords: the base list view model reads DataStore.HiredSwords, wraps each
 * in a HiredSwordRow, and passes the rows to Show. The detail and edit dialogs are built here for
 * the base to open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit;

namespace MordheimLedgerApp.Features.Library.HiredSwords;

public partial class HiredSwordViewModel : LibraryListViewModel<HiredSword, HiredSwordRow>
{
    [ObservableProperty]
    public partial List<HiredSwordRow> HiredSwordRows { get; set; } = [];

    protected override List<HiredSword> Items => DataStore.HiredSwords;

    protected override HiredSwordRow CreateRow(HiredSword item) => new(item);

    /// <summary>
    /// A new list is assigned each time so the generated property raises its change; editing the
    /// old list would not.
    /// </summary>
    protected override void Show(IEnumerable<HiredSwordRow> rows) => HiredSwordRows = [.. rows];

    protected override DialogContent<bool> DetailDialog(HiredSword item) => new HiredSwordDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(HiredSword item, bool isNew) => new HiredSwordEditDialog(new(item, isNew));
}

public class HiredSwordRow(HiredSword item) : LibraryRow<HiredSword>(item)
{
    /// <summary>
    /// The hire cost in gold, for the row's cost column.
    /// </summary>
    public string HireCostDisplay => LibraryChoices.Gold(Item.HireCost);
}
