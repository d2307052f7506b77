/*
 * Library list of races. Show refills one get-only ObservableCollection instead of replacing it,
 * so bindings keep the same instance and get collection-change events. Races use the shared chip
 * card for details.
 */
using System.Collections.ObjectModel;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.Races.CreateEdit;

namespace MordheimLedgerApp.Features.Library.Races;

/// <summary>The races of the library (opened from the warband archetypes' "Manage races").</summary>
public class RaceViewModel : LibraryListViewModel<Race, RaceRow>
{
    public ObservableCollection<RaceRow> Races { get; } = [];

    protected override List<Race> Items => DataStore.Races;

    protected override RaceRow CreateRow(Race item) => new(item);

    protected override void Show(IEnumerable<RaceRow> rows)
    {
        // Cleared first so the rows from the last Show don't remain alongside the new ones.
        Races.Clear();
        foreach (var row in rows)
            Races.Add(row);
    }

    protected override DialogContent<bool> DetailDialog(Race item) => new ChipDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(Race item, bool isNew) => new RaceEditDialog(new(item, isNew));
}
