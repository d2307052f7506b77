/*
 * Library list of racial profiles. Show clears and refills one get-only ObservableCollection, so
 * bindings keep one instance and receive collection events. The base reads
 * DataStore.RacialProfiles and opens the dialogs built here.
 */
using System.Collections.ObjectModel;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit;

namespace MordheimLedgerApp.Features.Library.RacialProfiles;

/// <summary>The racial profiles of the library (opened from the warband archetypes' "Manage racial profiles").</summary>
public class RacialProfileViewModel : LibraryListViewModel<RacialProfile, RacialProfileRow>
{
    public ObservableCollection<RacialProfileRow> RacialProfiles { get; } = [];

    protected override List<RacialProfile> Items => DataStore.RacialProfiles;

    protected override RacialProfileRow CreateRow(RacialProfile item) => new(item);

    protected override void Show(IEnumerable<RacialProfileRow> rows)
    {
        // Cleared first so the rows from the last Show don't stay in the list.
        RacialProfiles.Clear();
        foreach (var row in rows)
            RacialProfiles.Add(row);
    }

    protected override DialogContent<bool> DetailDialog(RacialProfile item) => new RacialProfileDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(RacialProfile item, bool isNew) => new RacialProfileEditDialog(new(item, isNew));
}
