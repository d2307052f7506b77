/*
 * Edit dialog for a spell; everything comes from the base edit view model.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.MagicSchools.CreateEdit;

public class SpellEditDialogViewModel(Spell item, bool isNew) : LibraryEditDialogViewModel<Spell>(item, isNew);
