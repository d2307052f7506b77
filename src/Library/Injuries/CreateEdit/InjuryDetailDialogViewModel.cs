/*
 * Read-only card for an injury, with its category as a label and special-rule chips on the base
 * ShowDetailCommand.
 */
using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Injuries.CreateEdit;

public class InjuryDetailDialogViewModel(Injury item) : LibraryDetailDialogViewModel<Injury>(item)
{
    public string CategoryLabel => LibraryChoices.Label(Item.Category);
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
}
