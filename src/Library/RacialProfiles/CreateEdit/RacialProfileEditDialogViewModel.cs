/*
 * Edit dialog for a racial profile; its movement text is parsed into the stats on every set.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit;

public class RacialProfileEditDialogViewModel(RacialProfile item, bool isNew) : LibraryEditDialogViewModel<RacialProfile>(item, isNew)
{
    /// <summary>The movement as typed; its number sets M.</summary>
    public string MovementInput
    {
        // Shows M as a plain number; the setter writes through at once, not in Save.
        get => Item.Stats.M.ToString();
        set => LibraryChoices.ApplyMovement(Item.Stats, value);
    }
}
