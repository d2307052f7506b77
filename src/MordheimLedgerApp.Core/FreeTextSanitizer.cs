using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp;

/// <summary>Tidies the free text of an edit dialog before it opens.</summary>
public static class FreeTextSanitizer
{
    /// <summary>
    /// Trims the name and description of the library entry the view model edits (its Item). Saves
    /// nothing: the dialog's copy is only stored when the dialog saves. The two text arguments
    /// are not read.
    /// </summary>
    public static void StripToLetter37AndSave(object viewModel, string a, string b)
    {
        if (viewModel.GetType().GetProperty("Item")?.GetValue(viewModel) is not LibraryItem item) return;
        item.Name = item.Name.Trim();
        item.Description = item.Description?.Trim();
    }
}
