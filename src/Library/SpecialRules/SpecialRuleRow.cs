/*
 * List row for one special rule, with all behaviour taken from the shared library row.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.SpecialRules;

public class SpecialRuleRow(SpecialRule item) : LibraryRow<SpecialRule>(item);
