/*
 * Mutation list grouped by each row's Group text. Unlike the other filters, the filter choices
 * come from the groups the rows actually have. Choosing one sets SelectedGroupFilter and reruns
 * Show over all rows, and group headers show only under All.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.Mutations.CreateEdit;
using MordheimLedgerApp.Localization;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.Mutations;

/// <summary>The mutations, grouped by their group; the filter shows one group.</summary>
public partial class MutationViewModel : LibraryListViewModel<Mutation, MutationRow>
{
    [ObservableProperty]
    public partial List<LibraryGroup<MutationRow>> MutationGroups { get; set; } = [];

    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowGroupHeaders))]
    public partial string SelectedGroupFilter { get; set; } = All;

    public bool ShowGroupHeaders => SelectedGroupFilter == All;

    protected override List<Mutation> Items => DataStore.Mutations;

    protected override MutationRow CreateRow(Mutation item) => new(item);

    /// <summary>
    /// Grouped by the row's Group, so mutations without a group gather under the localized fallback
    /// name.
    /// </summary>
    protected override void Show(IEnumerable<MutationRow> rows) => MutationGroups = Groups(rows, r => r.Group, SelectedGroupFilter);

    protected override DialogContent<bool> DetailDialog(Mutation item) => new MutationDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(Mutation item, bool isNew) => new MutationEditDialog(new(item, isNew));

    [RelayCommand]
    private async Task SelectGroupFilter()
    {
        // The choices are the distinct groups present in Rows, so only an existing group can be
        // picked; a null result leaves the filter unchanged.
        if (await FilterAsync("MutationGroupPh", Rows.Select(r => r.Group).Distinct()) is not { } group)
            return;
        SelectedGroupFilter = group;
        Show(Rows);
    }
}

public class MutationRow(Mutation item) : LibraryRow<Mutation>(item)
{
    /// <summary>
    /// A null Group falls back to the localized "other" text, which is both the group key and the
    /// filter choice.
    /// </summary>
    public string Group => Item.Group ?? Strings.Get("LibOtherGroup");
    public string CostDisplay => Gold(Item.Cost);
}
