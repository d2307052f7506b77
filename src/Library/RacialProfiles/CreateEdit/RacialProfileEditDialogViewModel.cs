using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit;

public class RacialProfileEditDialogViewModel(RacialProfile item, bool isNew) : LibraryEditDialogViewModel<RacialProfile>(item, isNew)
{
    /// <summary>The movement as typed; a number sets M.</summary>
    public string MovementInput
    {
        get => Item.Stats.M.ToString();
        set { if (int.TryParse(value, out var m)) Item.Stats.M = m; }
    }
}
