/*
 * Edit dialog for an injury; the category is picked by label and parsed straight into Item.
 */
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.Injuries.CreateEdit;

public class InjuryEditDialogViewModel(Injury item, bool isNew) : LibraryEditDialogViewModel<Injury>(item, isNew)
{
    public List<string> CategoryOptions { get; } = Labels<InjuryCategory>();

    public string SelectedCategoryLabel
    {
        get => Label(Item.Category);
        // The chosen label is parsed back into InjuryCategory and written at once.
        set => Item.Category = Parse<InjuryCategory>(value);
    }
}
