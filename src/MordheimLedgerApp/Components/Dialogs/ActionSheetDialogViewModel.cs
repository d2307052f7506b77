using CommunityToolkit.Mvvm.Input;

namespace MordheimLedgerApp.Components.Dialogs;

public record ActionSheetOption(string Label, bool IsHeader = false);

/// <summary>Closes with the index of the chosen option in <see cref="Options"/>, or -1 on Cancel.</summary>
public partial class ActionSheetDialogViewModel(string title, string cancelLabel, List<ActionSheetOption> options)
    : DialogViewModel<int>
{
    public string Title { get; } = title;
    public string CancelLabel { get; } = cancelLabel;
    public List<ActionSheetOption> Options { get; } = options;

    [RelayCommand]
    private void Select(ActionSheetOption option) => Close(Options.IndexOf(option));

    protected override void Cancel() => Close(-1);
}
