using CommunityToolkit.Maui.Views;
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Components.Popups;

/// <summary>A popup whose content is an existing dialog; it closes when the dialog's view model closes.</summary>
public class DialogPopup<T> : Popup
{
    public DialogPopup(DialogContent<T> dialog)
    {
        Content = dialog;
        CloseWhenDone(((DialogViewModel<T>)dialog.BindingContext).Result);
    }

    private async void CloseWhenDone(Task<T?> result)
    {
        await result;
        await Navigation.PopModalAsync(false);
    }
}

/// <summary>A popup whose content is a library selector view over its view model, loaded as it appears; the selector closes it.</summary>
public class SelectorPopup : Popup
{
    public SelectorPopup(View selector, object viewModel, Func<Task> load)
    {
        BindingContext = viewModel;
        Content = selector;
        // As on a library tab, a read-only dialog's dismissal leaves the rows (and the picks) as they are.
        Appearing += async (_, _) =>
        {
            if (!DialogStack.Instance.IsClosingReadOnlyDialog)
                await load();
        };
    }
}

public static class PopupResults
{
    /// <summary>Runs <paramref name="then"/> with a dialog's or selector's result once it is given.</summary>
    public static async void Then<T>(this Task<T> result, Action<T> then) => then(await result);
}
