/*
 * Lists the store's content conflicts as rows, each offering two ways to settle it. Rows are taken
 * once when the view model is built. Settling runs the chosen DataStore action, removes the row,
 * and closes the dialog with true once the list is empty.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Settings.ContentConflicts;

/// <summary>One row per conflict of the store; each button settles its row, and the dialog closes with the last.</summary>
public partial class ContentConflictsDialogViewModel : DialogViewModel<bool>
{
    /// <summary>
    /// Filled once at construction; conflicts that reach the store later do not appear here.
    /// </summary>
    public ObservableCollection<ContentConflictRow> Conflicts { get; } = [.. DataStore.Conflicts.Select(c => new ContentConflictRow(c))];

    [RelayCommand]
    private void TakeOfficial(ContentConflictRow row) => Settle(row, DataStore.TakeOfficial);

    [RelayCommand]
    private void KeepMine(ContentConflictRow row) => Settle(row, DataStore.KeepMine);

    private void Settle(ContentConflictRow row, Action<ContentConflict> settle)
    {
        // The store is updated before the row leaves the list, so by the time the dialog closes
        // every conflict has been settled in the store.
        settle(row.Conflict);
        Conflicts.Remove(row);
        if (Conflicts.Count == 0)
            Close(true);
    }
}

public class ContentConflictRow(ContentConflict conflict)
{
    public ContentConflict Conflict => conflict;
    public string Name => conflict.Name;
    public string TypeLabel => conflict.TypeLabel;
    /// <summary>
    /// Each difference becomes a plain display record that shows the label, the official value and
    /// the user's own value side by side.
    /// </summary>
    public List<ContentDifferenceRow> Differences { get; } = [.. conflict.Differences.Select(d => new ContentDifferenceRow(d.Label, d.Official, d.Mine))];
}

public record ContentDifferenceRow(string Label, string Official, string Mine);
