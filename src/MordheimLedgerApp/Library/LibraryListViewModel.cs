using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library;

/// <summary>A selectable row of a library list: the entry and whether it is selected.</summary>
public interface ILibraryRow<out TItem>
{
    TItem Item { get; }
    bool IsSelected { get; set; }
}

public partial class LibraryRow<TItem>(TItem item) : ObservableObject, ILibraryRow<TItem>
{
    public TItem Item { get; } = item;

    [ObservableProperty]
    public partial bool IsSelected { get; set; }
}

/// <summary>
/// The list behind a library view, in the Shell's library section (add / edit / delete an entry of
/// the store, its details) or in a selector page (pick entries and hand them back to the caller).
/// </summary>
public abstract partial class LibraryListViewModel<TItem, TRow> : ObservableObject, ILibraryList
    where TItem : LibraryItem, new()
    where TRow : class, ILibraryRow<TItem>
{
    private readonly TaskCompletionSource<List<TItem>?> _selection = new();

    public LoadingState Loading { get; } = new();

    [ObservableProperty]
    public partial TRow? SelectedRow { get; set; }

    [ObservableProperty]
    public partial bool HasSelectedRows { get; set; }

    public bool IsSelectorMode { get; set; }

    public SelectionMode SelectionMode { get; set; } = SelectionMode.Multiple;

    /// <summary>The picked entries once the selector page is confirmed; null when it is cancelled.</summary>
    public Task<List<TItem>?> Selection => _selection.Task;

    protected List<TRow> Rows { get; private set; } = [];

    /// <summary>The store's list this view shows and edits.</summary>
    protected abstract List<TItem> Items { get; }

    protected abstract TRow CreateRow(TItem item);

    /// <summary>Puts the rows on screen, flat or grouped, after the view's filter.</summary>
    protected abstract void Show(IEnumerable<TRow> rows);

    protected abstract DialogContent<bool> DetailDialog(TItem item);

    protected abstract DialogContent<bool> EditDialog(TItem item, bool isNew);

    public Task InitializeAsync()
    {
        Loading.IsLoading = true;
        Rows = [.. Items.Select(CreateRow)];
        SelectedRow = null;
        HasSelectedRows = false;
        Show(Rows);
        Loading.IsLoading = false;
        return Task.CompletedTask;
    }

    [RelayCommand]
    private void Select(TRow row)
    {
        var selected = !IsSelectorMode || !row.IsSelected;
        if (!IsSelectorMode || SelectionMode != SelectionMode.Multiple)
            foreach (var other in Rows)
                other.IsSelected = false;
        row.IsSelected = selected;
        SelectedRow = selected ? row : null;
        HasSelectedRows = Rows.Any(r => r.IsSelected);
    }

    [RelayCommand]
    private Task ShowDetails(TRow row) => DetailDialog(row.Item).ShowAsync();

    [RelayCommand]
    private async Task Create()
    {
        var item = new TItem();
        if (!await EditDialog(item, true).ShowAsync())
            return;
        Items.Add(item);
        await SaveAsync();
    }

    [RelayCommand]
    private async Task Edit()
    {
        if (SelectedRow?.Item is not { } stored)
            return;
        var copy = DataStore.Copy(stored);
        if (!await EditDialog(copy, false).ShowAsync())
            return;
        DataStore.Apply(copy, stored);
        await SaveAsync();
    }

    [RelayCommand]
    private async Task Delete()
    {
        if (SelectedRow?.Item is not { } stored)
            return;
        Items.Remove(stored);
        await SaveAsync();
    }

    [RelayCommand]
    private Task ConfirmSelection() => Leave([.. Picked()]);

    /// <summary>The entries a confirmed selector hands back.</summary>
    protected virtual IEnumerable<TItem> Picked() => Rows.Where(r => r.IsSelected).Select(r => r.Item);

    [RelayCommand]
    private Task Cancel() => Leave(null);

    private async Task SaveAsync()
    {
        DataStore.SaveLibrary();
        await InitializeAsync();
    }

    private async Task Leave(List<TItem>? selection)
    {
        _selection.TrySetResult(selection);
        // A selector asked for from a dialog is shown over it (LibraryEntries.PickAsync).
        var navigation = Shell.Current.Navigation;
        await (navigation.ModalStack.Count > 0 ? navigation.PopModalAsync() : navigation.PopAsync());
    }
}

/// <summary>A read-only detail card of one library entry; its chips open the details of the entries they name.</summary>
public partial class LibraryDetailDialogViewModel<TItem>(TItem item) : DialogViewModel<bool>
    where TItem : LibraryItem
{
    public string Title => Item.Name;

    public TItem Item { get; } = item;

    [RelayCommand]
    private Task ShowDetail(LibraryItem entry) => LibraryDetails.ShowAsync(entry);
}

/// <summary>The edit form of one library entry (a copy, or a new one): Save closes with true once the name is given.</summary>
public partial class LibraryEditDialogViewModel<TItem>(TItem item, bool isNew) : DialogViewModel<bool>
    where TItem : LibraryItem
{
    public string Title { get; } = isNew ? Localization.Strings.Get("BtnAdd") : item.Name;

    public TItem Item { get; } = item;

    [ObservableProperty]
    public partial string? NameError { get; set; }

    [RelayCommand]
    protected virtual void Save()
    {
        NameError = string.IsNullOrWhiteSpace(Item.Name) ? Localization.Strings.Get("NameRequired") : null;
        if (NameError is null)
            Close(true);
    }
}

/// <summary>Opens the detail dialog of any library entry: the one registered for its type, else the plain chip card.</summary>
public static class LibraryDetails
{
    private static readonly Dictionary<Type, Func<LibraryItem, DialogContent<bool>>> Dialogs = [];

    public static void Register<T>(Func<T, DialogContent<bool>> dialog) where T : LibraryItem => Dialogs[typeof(T)] = item => dialog((T)item);

    public static Task ShowAsync(LibraryItem item) =>
        (Dialogs.TryGetValue(item.GetType(), out var dialog) ? dialog(item) : new ChipDetailDialog(new(item))).ShowAsync();
}
