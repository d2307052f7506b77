/*
 * Keeps the warband page in step with DataStore.Current. Reload splits the current warband's
 * warriors into six row lists by status and kind, refreshes the history, and raises a change for
 * every property so all bindings read again. It hooks each warband's PropertyChanged once, so any
 * edit is saved through StorageService and the note and game flags update. Dialog commands reload
 * only when their dialog returns true, toggles flip the section flags, and EndOfGame and Back
 * navigate through the shell.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Features.Warbands.Inventory;
using MordheimLedgerApp.Features.Warbands.StartGame;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands;

/// <summary>
/// The warband page: the current warband (DataStore.Current) with its values, its roster in folding
/// sections and its history. Edits of the warband's values are saved as they are made.
/// </summary>
public partial class WarbandDetailViewModel : ObservableObject
{
    /// <summary>
    /// Warbands whose PropertyChanged is already hooked. Because Add returns false for a warband
    /// already in the set, Reload never attaches the save handler twice when it runs again for the
    /// same warband.
    /// </summary>
    private readonly HashSet<Warband> _watched = [];

    public event Action? DismissPopupRequested;
    /// <summary>Asks the page to open the editor of the hero archetype with the request's id.</summary>
    public event Func<DialogRequest, Task>? OpenDialogRequested;

    public Warband? Warband => DataStore.Current;

    /// <summary>The shown warband's id; setting it makes that warband the current one.</summary>
    public Guid WarbandId
    {
        get => Warband?.Id ?? Guid.Empty;
        set
        {
            // First throws when no stored warband has the id, so the value must belong to
            // DataStore.Warbands. The choice is saved at once, but the row lists change only when
            // a Reload method runs afterwards.
            DataStore.Current = DataStore.Warbands.First(w => w.Id == value);
            StorageService.Save();
        }
    }

    public string WarbandName { get => Warband?.Name ?? ""; set => Warband!.Name = value; }

    public int Rating { get => Warband?.Rating ?? 0; set => Warband!.Rating = value; }

    public LoadingState Loading { get; } = new();

    public ObservableCollection<WarriorRow> Heroes { get; } = [];
    public ObservableCollection<WarriorRow> Henchmen { get; } = [];
    public ObservableCollection<WarriorRow> HiredSwords { get; } = [];
    public ObservableCollection<WarriorRow> DramatisPersonae { get; } = [];
    public ObservableCollection<WarriorRow> DeadWarriors { get; } = [];
    public ObservableCollection<WarriorRow> RetiredWarriors { get; } = [];
    public ObservableCollection<HistoryEntry> HistoryEntries { get; } = [];

    /// <summary>
    /// Compares a nullable count, so no warband gives false.
    /// </summary>
    public bool HasInventory => Warband?.Inventory.Count > 0;
    public bool HasGameInProgress => Warband?.GameInProgress == true;
    public bool HasNextGameNote => !string.IsNullOrEmpty(Warband?.NextGameNote);
    public bool HasHiredSwords => HiredSwords.Count > 0;
    public bool HasDramatisPersonae => DramatisPersonae.Count > 0;
    public bool HasDeadWarriors => DeadWarriors.Count > 0;
    public bool HasRetiredWarriors => RetiredWarriors.Count > 0;

    [ObservableProperty] public partial bool ShowHistory { get; set; }
    [ObservableProperty] public partial bool IsOverlayOpen { get; set; }
    [ObservableProperty] public partial bool HeroesExpanded { get; set; } = true;
    [ObservableProperty] public partial bool HenchmenExpanded { get; set; } = true;
    [ObservableProperty] public partial bool HiredSwordsExpanded { get; set; } = true;
    [ObservableProperty] public partial bool DramatisPersonaeExpanded { get; set; } = true;
    [ObservableProperty] public partial bool DeadExpanded { get; set; } = true;
    [ObservableProperty] public partial bool RetiredExpanded { get; set; } = true;

    // Written out: the page's code-built sections bind these (CS9144).
    public ICommand ToggleDramatisPersonaeCommand => field ??= new RelayCommand(() => DramatisPersonaeExpanded ^= true);
    public ICommand ToggleDeadCommand => field ??= new RelayCommand(() => DeadExpanded ^= true);
    public ICommand ToggleRetiredCommand => field ??= new RelayCommand(() => RetiredExpanded ^= true);
    public ICommand AddNoteCommand => field ??= new AsyncRelayCommand(AddNote);

    /// <summary>Each reload refreshes every list from the current warband, keeping the rows of warriors still listed.</summary>
    public void ReloadHeroesInPlace() => Reload();
    public void ReloadHenchmenInPlace() => Reload();
    public void ReloadHiredSwordsInPlace() => Reload();
    /// <summary>The rows read their archetypes' names and rules again.</summary>
    public void ReloadArchetypesInPlace() => Reload();

    public void RefreshHistory(bool newestFirst)
    {
        HistoryEntries.Clear();
        var entries = Warband?.History ?? [];
        // Enumerable.Reverse walks the entries last to first without reordering the warband's
        // stored history.
        foreach (var entry in newestFirst ? Enumerable.Reverse(entries) : entries)
            HistoryEntries.Add(entry);
    }

    public void ToggleOverlay() => IsOverlayOpen ^= true;

    public void CollapseOverlay() => IsOverlayOpen = false;

    internal Task EditArchetype(WarriorRow row) => OpenDialogRequested?.Invoke(new DialogRequest(row.Warrior.ArchetypeId)) ?? Task.CompletedTask;

    private void Reload()
    {
        Loading.IsLoading = true;
        // The save handler is attached only when this is a warband not seen before. It saves on
        // every warband property change and re-raises the two flags that read warband values.
        if (Warband is { } warband && _watched.Add(warband))
            warband.PropertyChanged += (_, _) =>
            {
                StorageService.Save();
                OnPropertyChanged(nameof(HasNextGameNote));
                OnPropertyChanged(nameof(HasGameInProgress));
            };
        var warriors = Warband?.Warriors ?? [];
        // Heroes, henchmen, hired swords and dramatis personae take only Active warriors of their
        // kind, while the dead and retired lists below take warriors of every kind by status.
        foreach (var (rows, kind) in new[] { (Heroes, WarriorKind.Hero), (Henchmen, WarriorKind.Henchman), (HiredSwords, WarriorKind.HiredSword), (DramatisPersonae, WarriorKind.DramatisPersona) })
            Fill(rows, warriors.Where(w => w.Status == WarriorStatus.Active && w.Kind == kind));
        Fill(DeadWarriors, warriors.Where(w => w.Status == WarriorStatus.Dead));
        Fill(RetiredWarriors, warriors.Where(w => w.Status == WarriorStatus.Retired));
        RefreshHistory(true);
        Loading.IsLoading = false;
        // The empty name tells bindings that every property changed, which is how Warband, Rating,
        // HasInventory and the Has* list flags get read again.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Syncs rows in place. Example: rows [A,B,C] with listed [B,D,C] drop A to give [B,C], refresh
    /// B at 0, insert a new D row at 1 and refresh C, ending as [B,D,C]. Rows already present keep
    /// their position; only new rows are placed by index.
    /// </summary>
    private void Fill(ObservableCollection<WarriorRow> rows, IEnumerable<Warrior> warriors)
    {
        var listed = warriors.ToList();
        foreach (var gone in rows.Where(r => listed.All(w => w.Id != r.Warrior.Id)).ToList())
            rows.Remove(gone);
        for (var i = 0; i < listed.Count; i++)
        {
            if (rows.FirstOrDefault(r => r.Warrior.Id == listed[i].Id) is { } row)
                row.Refresh(listed[i]);
            else
                rows.Insert(i, new WarriorRow(listed[i], this));
        }
    }

    /// <summary>
    /// Maps a chip to the library entry it shows: an item as it is, equipment and skills to their
    /// Item, and a string to the warband archetype of that name. Anything else, or a name with no
    /// match, does nothing.
    /// </summary>
    [RelayCommand]
    private Task ShowChipDetail(object? chip) => (chip switch
    {
        LibraryItem item => item,
        WarriorEquipment equipment => equipment.Item,
        WarriorSkill skill => skill.Item,
        string hated => DataStore.WarbandArchetypes.FirstOrDefault(a => a.Name == hated),
        _ => null,
    }) is { } entry ? LibraryDetails.ShowAsync(entry) : Task.CompletedTask;

    [RelayCommand]
    private async Task EditWarrior(WarriorRow row)
    {
        // The dialog edits the warrior, and the lists reload only when it returns true.
        if (await new WarriorEditDialog(new WarriorEditDialogViewModel(Warband!, row.Warrior)).ShowAsync())
            Reload();
    }

    [RelayCommand]
    private void ToggleHostile(WarriorRow row)
    {
        // Saved right after flipping, so the hostile mark persists.
        row.IsHostileThisBattle ^= true;
        StorageService.Save();
    }

    [RelayCommand]
    private async Task ShowInventory()
    {
        if (await new WarbandInventoryDialog(new(Warband!)).ShowAsync())
            Reload();
    }

    [RelayCommand]
    private async Task StartGame()
    {
        // Passes every row from the four active lists; dead and retired rows are left out.
        if (await new StartGameDialog(new(Warband!, [.. Heroes, .. Henchmen, .. HiredSwords, .. DramatisPersonae])).ShowAsync())
            Reload();
    }

    /// <summary>Opens the post-battle flow; its page registers the route.</summary>
    [RelayCommand]
    private Task EndOfGame() => Shell.Current.GoToAsync("endofgame");

    [RelayCommand]
    private Task Back() => Shell.Current.GoToAsync("..");

    [RelayCommand]
    private void ShowRoster() => ShowHistory = false;

    [RelayCommand]
    private void ShowHistoryTab() => ShowHistory = true;

    [RelayCommand]
    private void ToggleHeroes() => HeroesExpanded ^= true;

    [RelayCommand]
    private void ToggleHenchmen() => HenchmenExpanded ^= true;

    [RelayCommand]
    private void ToggleHiredSwords() => HiredSwordsExpanded ^= true;

    private async Task AddNote()
    {
        // The prompt starts empty. A null, blank or whitespace-only answer, or having no warband,
        // adds nothing.
        var text = await new PromptDialog(new(Strings.Get("HistoryAddNote"), "", Strings.Get("ActionSave"), Strings.Get("ActionCancel"))).ShowAsync();
        if (string.IsNullOrWhiteSpace(text) || Warband is null)
            return;
        // Appended to the end of History, then shown at the top because RefreshHistory(true) lists
        // the newest entries first.
        Warband.History.Add(new HistoryEntry { Text = text });
        StorageService.Save();
        RefreshHistory(true);
    }
}
