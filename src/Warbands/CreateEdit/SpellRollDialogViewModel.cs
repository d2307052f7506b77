using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Foundation;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>
/// A random spell of the schools a spellcaster may use: the roll is typed or rolled (again), the spell
/// of that roll is shown, Accept gives it. With several schools, the first one that has the roll gives it.
/// </summary>
public partial class SpellRollDialogViewModel(IEnumerable<MagicSchool> schools) : DialogViewModel<Spell>
{
    public List<MagicSchool> MagicSchools { get; } = [.. schools];

    [ObservableProperty]
    public partial string? SpellRoll { get; set; }

    [ObservableProperty]
    public partial string? RollError { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasResolvedSpell))]
    public partial Spell? ResolvedSpell { get; set; }

    public bool HasResolvedSpell => ResolvedSpell is not null;

    partial void OnSpellRollChanged(string? value)
    {
        ResolvedSpell = int.TryParse(value, out var roll) ? MagicSchools.SelectMany(s => s.Spells).FirstOrDefault(s => s.RollValue == roll) : null;
        RollError = ResolvedSpell is null && !string.IsNullOrWhiteSpace(value) ? Strings.Get("SpellRollNoSpell") : null;
    }

    [RelayCommand] private void AutoRoll() => SpellRoll = Dice.D6().ToString();
    [RelayCommand] private Task ShowMagicSchoolDetail(MagicSchool school) => LibraryDetails.ShowAsync(school);
    [RelayCommand] private Task ShowResolvedSpellDetail() => ResolvedSpell is { } spell ? LibraryDetails.ShowAsync(spell) : Task.CompletedTask;
    [RelayCommand] private void Accept() => Close(ResolvedSpell);
}
