/*
 * Spell detail view model; HasDifficulty lets the dialog hide the difficulty when a spell has
 * none.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Spells.CreateEdit;

public class SpellDetailDialogViewModel(Spell item) : LibraryDetailDialogViewModel<Spell>(item)
{
    public bool HasDifficulty => Item.Difficulty is not null;
}
