/*
 * Lets the user toggle warrior archetypes, then confirm or cancel. InitializeAsync must run first
 * to fill Items from Offered. Select toggles a row, and confirm or cancel pops the page and
 * completes Selection, which a caller awaits.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes;

/// <summary>The warrior archetypes to pick several of; Selection gives them once confirmed, null when cancelled.</summary>
public partial class WarriorArchetypeSelectorViewModel : ObservableObject
{
    /// <summary>
    /// Completes once per selector. TrySetResult ignores any later confirm or cancel, so the first
    /// answer stands.
    /// </summary>
    private readonly TaskCompletionSource<List<WarriorArchetype>?> _selection = new();

    public LoadingState Loading { get; } = new();

    public ObservableCollection<WarriorArchetypeRow> Items { get; } = [];

    [ObservableProperty]
    public partial bool HasSelectedRows { get; set; }

    public Task<List<WarriorArchetype>?> Selection => _selection.Task;

    /// <summary>The archetypes to pick from: the library's, unless a caller narrows them.</summary>
    protected virtual IEnumerable<WarriorArchetype> Offered => DataStore.WarriorArchetypes;

    public Task InitializeAsync()
    {
        Items.Clear();
        foreach (var archetype in Offered)
            Items.Add(new(archetype));
        HasSelectedRows = false;
        return Task.CompletedTask;
    }

    [RelayCommand]
    private void Select(WarriorArchetypeRow row)
    {
        row.IsSelected = !row.IsSelected;
        // Rechecked over all rows after each toggle, so it turns false when the last selected row
        // is cleared.
        HasSelectedRows = Items.Any(r => r.IsSelected);
    }

    [RelayCommand]
    private Task ConfirmSelection() => Leave([.. Items.Where(r => r.IsSelected).Select(r => r.Item)]);

    [RelayCommand]
    private Task Cancel() => Leave(null);

    private async Task Leave(List<WarriorArchetype>? selection)
    {
        var navigation = Shell.Current.Navigation;
        // Pops the selector the way it was shown: modally when the modal stack holds pages,
        // otherwise from the navigation stack.
        await (navigation.ModalStack.Count > 0 ? navigation.PopModalAsync() : navigation.PopAsync());
        // Set only after the pop completes, so a caller awaiting Selection resumes with the
        // selector already gone.
        _selection.TrySetResult(selection);
    }
}
