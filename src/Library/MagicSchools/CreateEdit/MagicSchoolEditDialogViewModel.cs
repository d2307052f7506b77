/*
 * Edit dialog for a magic school with a general tab and a spells tab. Spells are not picked from a
 * catalogue: AddSpell creates one in its own dialog, and EditSpell edits a copy. Only a confirmed
 * dialog adds the spell or writes the copy back.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.MagicSchools.CreateEdit;

/// <summary>Edits a school (a copy, or a new one) and its spells; a spell is written in its own dialog.</summary>
public partial class MagicSchoolEditDialogViewModel(MagicSchool item, bool isNew) : LibraryEditDialogViewModel<MagicSchool>(item, isNew)
{
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsSpellsTab))]
    public partial bool IsGeneralTab { get; set; } = true;

    public bool IsSpellsTab => !IsGeneralTab;

    /// <summary>
    /// The catalogue is empty because spells are created here rather than picked; only the drop
    /// command is exposed.
    /// </summary>
    public EntryList<Spell> Spells { get; } = new(item.Spells, []);
    public ICommand RemoveSpellCommand => Spells.DropCommand;

    [RelayCommand]
    private void ShowGeneralTab() => IsGeneralTab = true;

    [RelayCommand]
    private void ShowSpellsTab() => IsGeneralTab = false;

    [RelayCommand]
    private async Task AddSpell()
    {
        // The new spell is linked to this school before its dialog opens. It joins the list only
        // when the dialog returns true, so a cancelled spell is dropped.
        var spell = new Spell { MagicSchool = Item };
        if (await new SpellEditDialog(new(spell, true)).ShowAsync())
            Spells.Add(spell);
    }

    [RelayCommand]
    private async Task EditSpell(Spell spell)
    {
        // Edits a copy; Apply writes it onto the original only when the dialog is confirmed, so a
        // cancel leaves the spell unchanged.
        var copy = DataStore.Copy(spell);
        if (await new SpellEditDialog(new(copy, false)).ShowAsync())
            DataStore.Apply(copy, spell);
    }
}
