using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library;

/// <summary>Shared steps of the forms that edit a library entry's lists of other entries.</summary>
public static class LibraryEntries
{
    /// <summary>Shows a selector page (over the dialog that asks, if any) and gives the entries picked there; none when cancelled.</summary>
    public static async Task<List<T>> PickAsync<T>(Page page, Task<List<T>?> selection)
    {
        var navigation = Shell.Current.Navigation;
        await (navigation.ModalStack.Count > 0 ? navigation.PushModalAsync(page) : navigation.PushAsync(page));
        return await selection ?? [];
    }

    /// <summary>Opens an entry's edit dialog, on the entry if it is new, else on a copy; on Save stores it and writes the library.</summary>
    public static async Task<bool> EditAsync<T>(T entry, bool isNew, List<T> store, Func<T, bool, DialogContent<bool>> dialog) where T : LibraryItem
    {
        var item = isNew ? entry : DataStore.Copy(entry);
        if (!await dialog(item, isNew).ShowAsync())
            return false;
        if (isNew) store.Add(item); else DataStore.Apply(item, entry);
        DataStore.SaveLibrary();
        return true;
    }
}
