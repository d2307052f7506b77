/*
 * Groups sale candidates by item category under localized headings, lets Increment and Decrement
 * change each Count within its limits, and completes Selection once, when the page is left.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>The stash's items by category, each with how many to sell; Confirm hands back those chosen (Selection), Cancel null.</summary>
public partial class SellEquipmentSelectorViewModel(List<SellableEquipmentCandidate> candidates) : ObservableObject
{
    private readonly TaskCompletionSource<List<SellableEquipmentCandidate>?> _selection = new();

    public Task<List<SellableEquipmentCandidate>?> Selection => _selection.Task;
    /// <summary>
    /// Built once at construction; groups keep the order in which each category first appears, and
    /// each heading uses the key EquipmentCategory plus the category value.
    /// </summary>
    public List<SellableEquipmentGroup> Groups { get; } = [.. candidates.GroupBy(c => c.Item.Category).Select(g => new SellableEquipmentGroup(Strings.Get($"EquipmentCategory{g.Key}"), g))];
    public int TotalSellPrice => candidates.Sum(c => c.Total);

    [RelayCommand]
    private void Increment(SellableEquipmentCandidate candidate)
    {
        if (candidate.CanIncrement)
            candidate.Count++;
        // Raised even when the limit blocked the change; the total is summed again over all
        // candidates on every read.
        OnPropertyChanged(nameof(TotalSellPrice));
    }

    [RelayCommand]
    private void Decrement(SellableEquipmentCandidate candidate)
    {
        if (candidate.CanDecrement)
            candidate.Count--;
        OnPropertyChanged(nameof(TotalSellPrice));
    }

    [RelayCommand]
    private Task Confirm() => Leave([.. candidates.Where(c => c.IsSelected)]);

    [RelayCommand]
    private Task Cancel() => Leave(null);

    private Task Leave(List<SellableEquipmentCandidate>? selection)
    {
        // TrySetResult keeps the first outcome, so a second Confirm or Cancel cannot overwrite it;
        // the result is set before the page is popped.
        _selection.TrySetResult(selection);
        return Shell.Current.Navigation.PopAsync();
    }
}
