/*
 * Binds a string prompt dialog to its view model and, once loaded, focuses the entry with the
 * cursor after any existing text.
 */
#nullable disable
namespace MordheimLedgerApp.Components.Dialogs;

public partial class PromptDialog : DialogContent<string>
{
    public PromptDialog(PromptDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        Loaded += (_, _) =>
        {
            _ = InputEntry.Focus();
            // Null text puts the cursor at position zero.
            InputEntry.CursorPosition = InputEntry.Text?.Length ?? 0;
        };
    }
}
