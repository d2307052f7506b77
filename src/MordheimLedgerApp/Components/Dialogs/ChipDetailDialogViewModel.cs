using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;

namespace MordheimLedgerApp.Components.Dialogs;

/// <summary>A read-only card for one chip: its name, description and, for a magic school, its spells.</summary>
public partial class ChipDetailDialogViewModel(LibraryItem item) : DialogViewModel<bool>
{
    public string Title => item.Name;
    public string? Description => item.Description;
    public List<Spell> RelatedSpells { get; } = item is MagicSchool school ? school.Spells : [];
    public bool HasRelatedSpells => RelatedSpells.Count > 0;

    [RelayCommand]
    private Task ShowSpellDetail(Spell spell) => LibraryDetails.ShowAsync(spell);
}
