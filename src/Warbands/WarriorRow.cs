/*
 * Wraps one warrior for a card on the warband page, deriving every shown value from the current
 * Warrior on each read and raising events for the page to handle. Several values also look up the
 * library entry whose Id equals the warrior's ArchetypeId. Refresh swaps in the stored warrior and
 * notifies every property at once, so the card re-reads everything, including that lookup. The
 * Actions command builds the actions the warrior's kind and status allow and shows them in an
 * action sheet. It then records the chosen WarriorOp in Choices and runs the action, which raises
 * an event or calls the page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands;

/// <summary>
/// A warrior's card on the warband page: what the card shows of the warrior and of what it was
/// hired as, and the actions it offers (its requests, which the page handles).
/// </summary>
public partial class WarriorRow(Warrior warrior, WarbandDetailViewModel page) : ObservableObject
{
    /// <summary>
    /// Each event is raised with this row as sender and empty args; a request with no subscriber
    /// does nothing.
    /// </summary>
    public event EventHandler? CreateNewWarbandRequested, HireRequested, HireAnyHeroRequested, HireHenchmenRequested, DismissRequested,
        DismissAnyHeroRequested, DismissHenchmenRequested, EditRequested, HireSwordRequested, HirePersonaRequested;

    public Warrior Warrior { get; private set; } = warrior;
    public string? Id => Warrior.Id.ToString();
    public Guid WarbandGuid => page.WarbandId;
    public string Name => Warrior.Name;
    /// <summary>The action last chosen on the card.</summary>
    public WarriorOp Choices { get; private set; }

    /// <summary>
    /// Every Can flag requires Active, so an inactive warrior offers no actions and HasActions is
    /// false.
    /// </summary>
    private bool Active => Warrior.Status == WarriorStatus.Active;
    public bool CanHire => Active && Warrior.IsHero;
    public bool CanRename => CanHire;
    public bool CanEdit => CanHire;
    /// <summary>
    /// Dismissal is open to any active warrior but a dramatis persona, henchmen included, while
    /// hire, rename and edit need an active hero.
    /// </summary>
    public bool CanDismiss => Active && Warrior.Kind != WarriorKind.DramatisPersona;

    /// <summary>The library entry the warrior was hired as.</summary>
    private LibraryItem? Archetype => DataStore.WarriorArchetypes.Concat<LibraryItem>(DataStore.HiredSwords).Concat(DataStore.DramatisPersonae)
        .FirstOrDefault(a => a.Id == Warrior.ArchetypeId);

    /// <summary>
    /// A group of 3 shows "× 3"; a count of 1 or less shows nothing.
    /// </summary>
    public string HeadCountDisplay => Warrior.Count > 1 ? $"× {Warrior.Count}" : "";
    public bool IsSick => Warrior.IsSick;
    /// <summary>
    /// With GamesToMiss 2 the WarriorSickGames format gets 2; at 1 or less the plain WarriorSick
    /// text is used.
    /// </summary>
    public string SickChipText => Warrior.GamesToMiss > 1 ? string.Format(Strings.Get("WarriorSickGames"), Warrior.GamesToMiss) : Strings.Get("WarriorSick");
    public string RoleName => Archetype?.Name ?? "";
    public bool IsEditable => Active;
    public bool CanToggleHostile => Warrior.Kind == WarriorKind.DramatisPersona;

    public bool IsHostileThisBattle
    {
        get => Warrior.IsHostileThisBattle;
        set
        {
            Warrior.IsHostileThisBattle = value;
            // An empty name notifies every property, so HostileToggleLabel follows the new value.
            OnPropertyChanged(string.Empty);
        }
    }

    public string HostileToggleLabel => Strings.Get(IsHostileThisBattle ? "WarriorHostile" : "WarriorNotHostile");
    public string PairHireFeeDisplay => Archetype is DramatisPersona p ? $"{p.HireCost} {Strings.Get("LibGoldCrownsAbbr")}" : "";

    public List<SpecialRule> SpecialRules => Archetype switch
    {
        WarriorArchetype a => a.SpecialRules,
        HiredSword h => h.SpecialRules,
        DramatisPersona d => d.SpecialRules,
        _ => [],
    };

    /// <summary>
    /// These lists are new copies on each read, while Skills returns the warrior's live collection.
    /// </summary>
    public List<Injury> InjuryChips => [.. Warrior.Injuries.Select(i => i.Item)];
    public List<string> HatredChips => [.. Warrior.Hatreds];
    /// <summary>
    /// Schools come from the spells, with spells that have no school dropped and each school listed
    /// once.
    /// </summary>
    public List<MagicSchool> MagicSchools => [.. Spells.Select(s => s.MagicSchool).OfType<MagicSchool>().Distinct()];
    public List<Spell> Spells => [.. Warrior.Spells.Select(s => s.Item)];
    public List<Mutation> Mutations => [.. Warrior.Mutations.Select(m => m.Item)];
    public EquipmentItem? Animal => Warrior.Animal;
    public bool HasEquipment => Warrior.Equipment.Count > 0;
    public List<WarriorEquipment> Equipment => [.. Warrior.Equipment];
    public bool HasSkills => Skills.Count > 0;
    public System.Collections.ObjectModel.ObservableCollection<WarriorSkill> Skills => Warrior.Skills;

    /// <summary>Shows the stored warrior (the same one or its replacement after an edit) and what its archetype now says.</summary>
    public void Refresh(Warrior stored)
    {
        Warrior = stored;
        // All properties derive from Warrior, so one notification with an empty name makes the
        // card re-read them all.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>Offers the card's actions and raises the chosen one's request.</summary>
    [RelayCommand]
    private async Task Actions()
    {
        // The list is built once, so the index the sheet returns matches the option shown at that
        // position.
        var actions = Offered().ToList();
        var chosen = await new ActionSheetDialog(new(Name, Strings.Get("ActionCancel"), [.. actions.Select(a => new ActionSheetOption(Strings.Get(a.Key)))])).ShowAsync();
        // A negative index means the sheet was cancelled, leaving Choices as it was.
        if (chosen < 0)
            return;
        // Choices is set before the action runs, so a handler of the raised request can read which
        // operation was chosen.
        Choices = actions[chosen].Op;
        actions[chosen].Run();
    }

    public bool HasActions => Offered().Any();

    private IEnumerable<(string Key, WarriorOp Op, Action Run)> Offered()
    {
        if (CanHire)
        {
            // Hire options carry the default WarriorOp; only edit and the dismissal of a hired
            // sword carry their own.
            yield return ("WarriorActionHireHero", default, () => Raise(HireRequested));
            yield return ("WarriorActionHireAnyHero", default, () => Raise(HireAnyHeroRequested));
            yield return ("WarriorActionHireHenchmen", default, () => Raise(HireHenchmenRequested));
            yield return ("WarriorActionHireHiredSword", default, () => Raise(HireSwordRequested));
            yield return ("WarriorActionHireDramatisPersona", default, () => Raise(HirePersonaRequested));
            // Editing the archetype is offered only when the warrior's archetype is a hero
            // archetype, and it calls the page directly rather than raising an event.
            if (DataStore.HeroArchetypes.Any(a => a.Id == Warrior.ArchetypeId))
                yield return ("WarriorActionEditArchetype", default, () => page.EditArchetype(this));
        }
        if (CanEdit)
            yield return ("WarriorActionEditWarband", WarriorOp.Edit, () => Raise(EditRequested));
        if (CanDismiss)
            yield return ("WarriorActionDismiss", Warrior.Kind == WarriorKind.HiredSword ? WarriorOp.DismissHiredSword : default,
                () => Raise(Warrior.Kind == WarriorKind.Henchman ? DismissHenchmenRequested : DismissRequested));
    }

    private void Raise(EventHandler? handlers) => handlers?.Invoke(this, EventArgs.Empty);
}
