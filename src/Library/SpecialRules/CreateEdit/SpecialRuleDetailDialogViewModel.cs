/*
 * Detail view model for a special rule, adding nothing to the shared library detail base.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.SpecialRules.CreateEdit;

public class SpecialRuleDetailDialogViewModel(SpecialRule item) : LibraryDetailDialogViewModel<SpecialRule>(item);
