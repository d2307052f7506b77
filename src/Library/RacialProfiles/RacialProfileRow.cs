/*
 * List row for a racial profile, with no extra fields.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.RacialProfiles;

public class RacialProfileRow(RacialProfile item) : LibraryRow<RacialProfile>(item);
