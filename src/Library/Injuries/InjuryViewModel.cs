/*
 * Injury list grouped by category label. Show rebuilds the groups for the current filter, and
 * SelectCategory changes the filter and reruns Show over all rows. The base list view model
 * supplies Rows and opens the dialogs built here.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.Injuries.CreateEdit;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.Injuries;

/// <summary>The injury tables, grouped by category; the filter shows one category.</summary>
public partial class InjuryViewModel : LibraryListViewModel<Injury, InjuryRow>
{
    [ObservableProperty]
    public partial List<LibraryGroup<InjuryRow>> InjuryGroups { get; set; } = [];

    /// <summary>
    /// ShowGroupHeaders is computed from this, so its change is raised here; headers show only
    /// under All.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowGroupHeaders))]
    public partial string SelectedCategoryLabel { get; set; } = All;

    public bool ShowGroupHeaders => SelectedCategoryLabel == All;

    protected override List<Injury> Items => DataStore.Injuries;

    protected override InjuryRow CreateRow(Injury item) => new(item);

    /// <summary>
    /// The grouping key is the localized category label, the same text the filter picks, so the
    /// selected label matches its group.
    /// </summary>
    protected override void Show(IEnumerable<InjuryRow> rows) => InjuryGroups = Groups(rows, r => Label(r.Item.Category), SelectedCategoryLabel);

    protected override DialogContent<bool> DetailDialog(Injury item) => new InjuryDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(Injury item, bool isNew) => new InjuryEditDialog(new(item, isNew));

    [RelayCommand]
    private async Task SelectCategory()
    {
        // A null result means no category was chosen, so nothing changes.
        if (await FilterAsync("InjuryCategoryPh", Labels<InjuryCategory>()) is not { } label)
            return;
        SelectedCategoryLabel = label;
        Show(Rows);
    }
}

public class InjuryRow(Injury item) : LibraryRow<Injury>(item);
