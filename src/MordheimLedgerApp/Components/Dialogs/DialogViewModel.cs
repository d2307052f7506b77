using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace MordheimLedgerApp.Components.Dialogs;

/// <summary>
/// Base of a dialog's view model: Close completes the dialog with a value, Cancel (or ×) with the
/// default.
/// </summary>
public abstract partial class DialogViewModel<T> : ObservableObject
{
    private readonly TaskCompletionSource<T?> _result = new();

    public Task<T?> Result => _result.Task;

    protected void Close(T? result) => _result.TrySetResult(result);

    [RelayCommand]
    protected virtual void Cancel() => Close(default);
}
