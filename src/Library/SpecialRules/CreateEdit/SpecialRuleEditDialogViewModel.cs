/*
 * Edit view model for a special rule; isNew goes unchanged to the shared library edit base.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.SpecialRules.CreateEdit;

public class SpecialRuleEditDialogViewModel(SpecialRule item, bool isNew) : LibraryEditDialogViewModel<SpecialRule>(item, isNew);
