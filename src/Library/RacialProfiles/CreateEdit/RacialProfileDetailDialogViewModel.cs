/*
 * Read-only card for a racial profile, with no extra fields.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit;

public class RacialProfileDetailDialogViewModel(RacialProfile item) : LibraryDetailDialogViewModel<RacialProfile>(item);
