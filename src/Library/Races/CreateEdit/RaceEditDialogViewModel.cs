/*
 * Edit dialog for a race; everything comes from the base edit view model.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Races.CreateEdit;

public class RaceEditDialogViewModel(Race item, bool isNew) : LibraryEditDialogViewModel<Race>(item, isNew);
