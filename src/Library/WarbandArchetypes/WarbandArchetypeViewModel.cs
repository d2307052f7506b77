/*
 * Lists the warband archetypes grouped by the label of their grade, with a grade filter, and opens
 * the archetype detail and edit dialogs. Two extra commands push the race list and the racial
 * profile list as pages of their own on the shell's navigation stack.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Models.Warbands;
using MordheimLedgerApp.Features.Library.Races;
using MordheimLedgerApp.Features.Library.RacialProfiles;
using MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit;
using MordheimLedgerApp.Localization;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.WarbandArchetypes;

/// <summary>The warband archetypes, grouped by grade; the filter shows one grade. Also the warband archetype selector's list.</summary>
public partial class WarbandArchetypeViewModel : LibraryListViewModel<WarbandArchetype, WarbandArchetypeRow>
{
    [ObservableProperty]
    public partial List<LibraryGroup<WarbandArchetypeRow>> WarbandArchetypeGroups { get; set; } = [];

    /// <summary>
    /// All means no filter; any other value is a grade label. ShowGroupHeaders is true only while
    /// All is set.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowGroupHeaders))]
    public partial string SelectedGradeFilter { get; set; } = All;

    public bool ShowGroupHeaders => SelectedGradeFilter == All;

    protected override List<WarbandArchetype> Items => DataStore.WarbandArchetypes;

    protected override WarbandArchetypeRow CreateRow(WarbandArchetype item) => new(item);

    /// <summary>
    /// Rows are keyed by their grade's label, which is the same text the filter holds, so filtering
    /// on one label keeps one group.
    /// </summary>
    protected override void Show(IEnumerable<WarbandArchetypeRow> rows) => WarbandArchetypeGroups = Groups(rows, r => Label(r.Item.Grade), SelectedGradeFilter);

    protected override DialogContent<bool> DetailDialog(WarbandArchetype item) => new WarbandArchetypeDetailDialog(new(item));

    /// <summary>A new archetype is made step by step (wizard); an existing one is edited in tabs.</summary>
    protected override DialogContent<bool> EditDialog(WarbandArchetype item, bool isNew) => new WarbandArchetypeEditDialog(new(item, isNew));

    [RelayCommand]
    private async Task SelectGradeFilter()
    {
        // Every grade is offered, including grades that no archetype uses yet.
        if (await FilterAsync("WarbandGradePh", Labels<WarbandGrade>()) is not { } grade)
            return;
        SelectedGradeFilter = grade;
        // Shows the loaded rows again so the new filter takes effect.
        Show(Rows);
    }

    [RelayCommand]
    private Task ManageRaces() => Manage("LibManageRaces", new RaceView(), new RaceViewModel());

    [RelayCommand]
    private Task ManageRacialProfiles() => Manage("LibManageRacialProfiles", new RacialProfileView(), new RacialProfileViewModel());

    /// <summary>
    /// Each call builds a new view and a new list view model and wraps them in a LibraryTabPage
    /// titled from the localized key.
    /// </summary>
    private static Task Manage(string titleKey, View view, ILibraryList list) =>
        Shell.Current.Navigation.PushAsync(new LibraryTabPage(view, list) { Title = Strings.Get(titleKey) });
}
