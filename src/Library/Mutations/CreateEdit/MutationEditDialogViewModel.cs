/*
 * Edit dialog for a mutation; only the warband restriction needs its own editor view, over
 * item.RestrictedWarbands.
 */
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Mutations.CreateEdit;

public class MutationEditDialogViewModel(Mutation item, bool isNew) : LibraryEditDialogViewModel<Mutation>(item, isNew)
{
    public View WarbandRestriction { get; } = new WarbandRestrictionEditorView { Editor = new(item.RestrictedWarbands, DataStore.WarbandArchetypes) };
}
