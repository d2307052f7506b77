/*
 * Lists the library's special rules in groups keyed by each rule's Group, with a picker that
 * narrows the list to one group. The base class supplies Rows and calls Show. Show rebuilds
 * SpecialRuleGroups through the shared Groups helper under the current filter. The detail and edit
 * hooks wrap a rule in its dialog.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.SpecialRules.CreateEdit;
using MordheimLedgerApp.Localization;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.SpecialRules;

/// <summary>The special rules, grouped by their group; the filter shows one group.</summary>
public partial class SpecialRuleViewModel : LibraryListViewModel<SpecialRule, SpecialRuleRow>
{
    [ObservableProperty]
    public partial List<LibraryGroup<SpecialRuleRow>> SpecialRuleGroups { get; set; } = [];

    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowGroupHeaders))]
    public partial string SelectedGroupFilter { get; set; } = All;

    public bool ShowGroupHeaders => SelectedGroupFilter == All;

    protected override List<SpecialRule> Items => DataStore.SpecialRules;

    protected override SpecialRuleRow CreateRow(SpecialRule item) => new(item);

    protected override void Show(IEnumerable<SpecialRuleRow> rows) => SpecialRuleGroups = Groups(rows, GroupOf, SelectedGroupFilter);

    protected override DialogContent<bool> DetailDialog(SpecialRule item) => new SpecialRuleDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(SpecialRule item, bool isNew) => new SpecialRuleEditDialog(new(item, isNew));

    /// <summary>
    /// Rules with no Group fall into a localized catch-all group, so every row has a key for
    /// grouping and filtering.
    /// </summary>
    private static string GroupOf(SpecialRuleRow row) => row.Item.Group ?? Strings.Get("LibOtherGroup");

    [RelayCommand]
    private async Task SelectGroupFilter()
    {
        // The choices come from the rows now loaded, one per distinct group. A cancelled picker
        // gives null and leaves the filter as it was.
        if (await FilterAsync("LibSpecialRulesPh", Rows.Select(GroupOf).Distinct()) is not { } group)
            return;
        SelectedGroupFilter = group;
        // Setting the filter does not regroup by itself, so the rows are shown again under it.
        Show(Rows);
    }
}
