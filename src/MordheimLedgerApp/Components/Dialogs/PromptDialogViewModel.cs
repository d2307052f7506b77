/*
 * Holds a prompt dialog's fixed title, message and button labels plus the editable Text. The
 * generated ConfirmCommand closes the dialog through the base DialogViewModel<string>, handing
 * back whatever Text holds at that moment.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace MordheimLedgerApp.Components.Dialogs;

/// <summary>Confirm closes with the typed text, Cancel with none.</summary>
public partial class PromptDialogViewModel(string title, string message, string confirmLabel, string cancelLabel, string? text = null)
    : DialogViewModel<string>
{
    public string Title { get; } = title;
    public string Message { get; } = message;
    /// <summary>
    /// Lets the view hide the message line when Message is null or empty.
    /// </summary>
    public bool HasMessage => !string.IsNullOrEmpty(Message);
    public string ConfirmLabel { get; } = confirmLabel;
    public string CancelLabel { get; } = cancelLabel;
    public string Placeholder { get; init; } = "";

    [ObservableProperty]
    public partial string? Text { get; set; } = text;

    [RelayCommand]
    private void Confirm() => Close(Text);
}
