/*
 * Read-only card for a mutation, showing its warband restriction with chips that open through the
 * base ShowDetailCommand.
 */
using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Mutations.CreateEdit;

public class MutationDetailDialogViewModel(Mutation item) : LibraryDetailDialogViewModel<Mutation>(item)
{
    public List<WarbandArchetype> RestrictedWarbands => Item.RestrictedWarbands;
    public string RestrictedWarbandsHeaderText => LibraryChoices.RestrictedWarbandsHeader(Item.RestrictedWarbands);
    public ICommand ShowWarbandDetailCommand => ShowDetailCommand;
}
