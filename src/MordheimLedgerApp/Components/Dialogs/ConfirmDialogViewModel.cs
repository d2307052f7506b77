using CommunityToolkit.Mvvm.Input;

namespace MordheimLedgerApp.Components.Dialogs;

/// <summary>Confirm closes with true, Cancel with false; with no cancel label it is a one-button alert.</summary>
public partial class ConfirmDialogViewModel(string title, string message, string confirmLabel, string? cancelLabel = null)
    : DialogViewModel<bool>
{
    public string Title { get; } = title;
    public string Message { get; } = message;
    public string ConfirmLabel { get; } = confirmLabel;
    public string? CancelLabel { get; } = cancelLabel;
    public bool HasCancel => CancelLabel is not null;
    public int ConfirmButtonColumnSpan => HasCancel ? 1 : 2;

    [RelayCommand]
    private void Confirm() => Close(true);
}
