/*
 * Edit dialog for a skill. The constructor wires the warband EntryList so that each change
 * re-raises HasRestrictedWarbands, which gates the warrior restriction. Warriors are added through
 * a separate selector page, skipping any already listed, and removed through the EntryList's drop
 * command.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.WarriorArchetypes;
using MordheimLedgerApp.Localization;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.Skills.CreateEdit;

public partial class SkillEditDialogViewModel : LibraryEditDialogViewModel<Skill>
{
    public SkillEditDialogViewModel(Skill item, bool isNew) : base(item, isNew)
    {
        WarbandRestriction = new(item.RestrictedWarbands, DataStore.WarbandArchetypes);
        // The handler is attached right after the list is built, so the first warband added makes
        // HasRestrictedWarbands true and removing the last makes it false.
        WarbandRestriction.CollectionChanged += (_, _) => OnPropertyChanged(nameof(HasRestrictedWarbands));
        RestrictedWarriors = new(item.RestrictedWarriors, DataStore.WarriorArchetypes);
    }

    public List<string> CategoryOptions { get; } = Labels<SkillCategory>();

    public string SelectedCategoryLabel
    {
        get => Label(Item.Category);
        set => Item.Category = Parse<SkillCategory>(value);
    }

    public EntryList<WarbandArchetype> WarbandRestriction { get; }

    /// <summary>Warriors can be restricted only within restricted warbands.</summary>
    public bool HasRestrictedWarbands => WarbandRestriction.Count > 0;

    /// <summary>
    /// The header text is a fixed localized string.
    /// </summary>
    public string RestrictedWarriorsHeaderText => Strings.Get("LibRestrictedToWarriorsPh");

    public EntryList<WarriorArchetype> RestrictedWarriors { get; }

    public ICommand RemoveRestrictedWarriorCommand => RestrictedWarriors.DropCommand;

    /// <summary>Picks warrior archetypes on the selector page and adds those not yet listed.</summary>
    [RelayCommand]
    private async Task AddRestrictedWarrior()
    {
        var selector = new WarriorArchetypeSelectorViewModel();
        // The selector page is awaited until it returns its selection. Except removes warriors
        // already listed and also repeats within the selection, since it yields distinct elements.
        foreach (var warrior in (await LibraryEntries.PickAsync(new WarriorArchetypeSelectorPage(selector), selector.Selection)).Except(RestrictedWarriors))
            RestrictedWarriors.Add(warrior);
    }
}
