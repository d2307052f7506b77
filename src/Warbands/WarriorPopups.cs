/*
 * Each hire view model filters the archetypes offered to a selector and, when its selection
 * resolves, turns every picked entry into a warrior that Recruit.Add places on the roster, charges
 * to the treasury, notes in the history and saves. The any-hero variant raises
 * AnyHeroSelectorRequested whenever its list is read, so the page fills a shared
 * WarbandStoragePopupViewModel, and after a hire it raises its own event and then the storage's.
 * Dismissal removes a warrior after confirmation. The any-hero editor adds a blank hero to the
 * roster before the editor opens and removes it if the edit is cancelled.
 */
using System.Collections.ObjectModel;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Components.Popups;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Library.HiredSwords;
using MordheimLedgerApp.Features.Library.WarriorArchetypes;
using MordheimLedgerApp.Features.Warbands;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;

// The warband page's hire, dismiss and warrior-edit popups, each the existing selector or dialog
// that does its job; their view models add the ids, the store update and the completion event.

namespace MordheimLedgerApp.Features.Warriors.Create
{
    /// <summary>Hires one of the warband's heroes, picked in the warrior archetype selector.</summary>
    public class HeroHireViewModel : WarriorArchetypeSelectorViewModel
    {
        protected readonly Warband Warband;

        public event Func<DialogRequest, Task>? RequestOpenEditDialog;
        public event Action? HireCompleted;

        public HeroHireViewModel(string id, Guid warbandGuid)
        {
            Warband = Roster.Find(warbandGuid);
            Selection.Then(picked =>
            {
                // A null selection hires nobody and raises no event.
                foreach (var archetype in picked ?? [])
                {
                    // Henchmen-category archetypes become Henchman warriors and all others become
                    // Heroes; since this class offers no henchmen, only HenchmenHiringViewModel
                    // produces Henchman warriors here.
                    var warrior = Recruit.From(archetype, archetype.Category == WarriorArchetype.Henchmen ? WarriorKind.Henchman : WarriorKind.Hero);
                    warrior.Experience = archetype.StartingExperience;
                    // A null EffectiveCost is charged as 0, so the treasury stays unchanged.
                    Recruit.Add(Warband, warrior, archetype.EffectiveCost ?? 0);
                }
                // Completion is raised once per selection, after every pick is added, and only if
                // at least one was picked.
                if (picked is { Count: > 0 })
                    Hired();
            });
        }

        /// <summary>
        /// The warband's archetype is matched by ArchetypeId; with no match the selector offers an
        /// empty list.
        /// </summary>
        protected override IEnumerable<WarriorArchetype> Offered =>
            DataStore.WarbandArchetypes.FirstOrDefault(a => a.Id == Warband.ArchetypeId)?.Warriors.Where(a => a.Category != WarriorArchetype.Henchmen) ?? [];

        /// <summary>
        /// Virtual so the any-hero variant can also signal its storage list after this event.
        /// </summary>
        protected virtual void Hired() => HireCompleted?.Invoke();
    }

    /// <summary>Hires any hero the page lists for it (heroes, captains and hired swords the warband lacks).</summary>
    public class AnyHeroHireViewModel(string id, Guid warbandGuid) : HeroHireViewModel(id, warbandGuid)
    {
        /// <summary>
        /// One storage list per view model, handed to the page on every read of Offered.
        /// </summary>
        private readonly WarbandStoragePopupViewModel _storage = new();

        public event Func<WarbandStoragePopupViewModel, Task>? AnyHeroSelectorRequested;

        protected override IEnumerable<WarriorArchetype> Offered
        {
            get
            {
                // The handler's Task is not awaited, so only entries the page adds before its
                // first await are in the list read next; with no handler the list stays empty.
                AnyHeroSelectorRequested?.Invoke(_storage);
                return _storage.CurrentList.Select(r => r.Archetype);
            }
        }

        protected override void Hired()
        {
            // The view model's own HireCompleted fires first, then the storage's.
            base.Hired();
            _storage.Complete();
        }
    }

    /// <summary>The list the page fills for a hire of any hero.</summary>
    public class WarbandStoragePopupViewModel
    {
        public event Action? HireCompleted;

        public Guid WarbandId { get; set; }
        public WarriorPopupViewMode ViewMode { get; set; }
        public ObservableCollection<WarriorVariantRow> CurrentList { get; set; } = [];

        /// <summary>
        /// Raised only by AnyHeroHireViewModel.Hired, after a hire with at least one pick.
        /// </summary>
        internal void Complete() => HireCompleted?.Invoke();
    }

    public class WarriorVariantRow
    {
        public required WarriorArchetype Archetype { get; init; }
        public string DisplayName { get; init; } = "";
        public int BaseCost { get; init; }
    }

    /// <summary>
    /// The selector popup runs the view model's InitializeAsync to load its list.
    /// </summary>
    public class HeroHirePage(HeroHireViewModel vm) : SelectorPopup(new WarriorArchetypeSelectorView(), vm, vm.InitializeAsync);

    /// <summary>Hires a henchman group of one of the warband's henchman types.</summary>
    public class HenchmenHiringViewModel(string id, Guid warbandGuid) : HeroHireViewModel(id, warbandGuid)
    {
        protected override IEnumerable<WarriorArchetype> Offered =>
            DataStore.WarbandArchetypes.FirstOrDefault(a => a.Id == Warband.ArchetypeId)?.Warriors.Where(a => a.Category == WarriorArchetype.Henchmen) ?? [];
    }

    /// <summary>
    /// Same popup as a hero hire; only the Offered filter differs, keeping Henchmen-category
    /// archetypes.
    /// </summary>
    public class HenchmenHiringPage(HenchmenHiringViewModel vm) : HeroHirePage(vm);

    /// <summary>Hires a hired sword picked in the hired sword selector.</summary>
    public class HireHiredSwordViewModel : HiredSwordViewModel
    {
        public event Func<DialogRequest, Task>? RequestOpenEditDialog;
        public event Action? HireCompleted;

        public WarriorPopupViewMode ViewMode { get; init; }

        public HireHiredSwordViewModel(string id, Guid warbandGuid)
        {
            // Selector mode with single selection, so a selection normally holds at most one hired
            // sword.
            IsSelectorMode = true;
            SelectionMode = SelectionMode.Single;
            Selection.Then(picked =>
            {
                // The sword's name is set on the new warrior, and the charge is the sword's
                // HireCost.
                foreach (var sword in picked ?? [])
                    Recruit.Add(Roster.Find(warbandGuid), WarbandEditDialogViewModel.Hire(new(sword) { Name = sword.Name }), sword.HireCost);
                if (picked is { Count: > 0 })
                    HireCompleted?.Invoke();
            });
        }
    }

    public class HireHiredSwordPopup(HireHiredSwordViewModel vm) : SelectorPopup(new HiredSwordView { IsCrud = false }, vm, vm.InitializeAsync);

    internal static class Recruit
    {
        /// <summary>
        /// Stats come from DataStore.Copy(profile), not from the profile object itself.
        /// </summary>
        public static Warrior From(ProfileItem profile, WarriorKind kind) =>
            new() { Name = profile.Name, ArchetypeId = profile.Id, Kind = kind, Stats = DataStore.Copy(profile).Stats };

        /// <summary>Adds a recruit to the roster, pays for it and notes it in the history.</summary>
        public static void Add(Warband warband, Warrior warrior, int cost)
        {
            warband.Warriors.Add(warrior);
            // For example, a treasury of 100 and a cost of 35 leave 65.
            warband.Treasury -= cost;
            warband.History.Add(new HistoryEntry { Text = string.Format(Strings.Get("HistoryHired"), warrior.Name) });
            // Saved only after the roster, treasury and history are all updated, so one save
            // covers the whole hire.
            StorageService.Save();
        }
    }
}

namespace MordheimLedgerApp.Features.Warriors.Edit
{
    /// <summary>Dismisses a warrior once confirmed: it leaves the roster.</summary>
    public class DismissWarriorViewModel : ConfirmDialogViewModel
    {
        public event Func<DialogRequest, Task>? RequestOpenEditDialog;
        public event Action? DismissCompleted;

        public WarriorOp Choices { get; init; }

        /// <summary>
        /// The warrior is looked up twice here for the title and message; an id with no match makes
        /// First throw before the dialog exists.
        /// </summary>
        public DismissWarriorViewModel(string id, Guid warbandGuid)
            : base(Find(id, warbandGuid).Name, string.Format(Strings.Get("WarriorDismissConfirm"), Find(id, warbandGuid).Name), Strings.Get("WarriorActionDismiss"), Strings.Get("ActionCancel")) =>
            Result.Then(confirmed =>
            {
                if (!confirmed)
                    return;
                // Warband and warrior are looked up again at confirm time instead of being kept
                // from construction.
                var warband = Roster.Find(warbandGuid);
                var warrior = Find(id, warbandGuid);
                warband.Warriors.Remove(warrior);
                warband.History.Add(new HistoryEntry { Text = string.Format(Strings.Get("HistoryDismissed"), warrior.Name) });
                StorageService.Save();
                DismissCompleted?.Invoke();
            });

        /// <summary>
        /// Ids are matched as strings against Warrior.Id.ToString().
        /// </summary>
        private static Warrior Find(string id, Guid warbandGuid) => Roster.Find(warbandGuid).Warriors.First(w => w.Id.ToString() == id);
    }

    public class DismissHeroPopup(DismissWarriorViewModel vm) : DialogPopup<bool>(new ConfirmDialog(vm));

    public class DismissAnyHeroViewModel(string id, Guid warbandGuid) : DismissWarriorViewModel(id, warbandGuid);

    public class DismissAnyHeroPopup(DismissAnyHeroViewModel vm) : DismissHeroPopup(vm);

    /// <summary>The warrior editor on a hero of the warband, or on a new hero (empty id) that joins it when saved.</summary>
    public class AnyHeroEditPopupViewModel : WarriorEditDialogViewModel
    {
        public event Action? DismissCompleted;

        /// <summary>
        /// An empty heroId means a new hero, passed on as null.
        /// </summary>
        public AnyHeroEditPopupViewModel(Guid warbandId, string heroId, string heroName)
            : this(Roster.Find(warbandId), heroId == "" ? null : heroId, heroName)
        {
        }

        private AnyHeroEditPopupViewModel(Warband warband, string? heroId, string heroName) : base(warband, Hero(warband, heroId, heroName)) =>
            Result.Then(saved =>
            {
                // On cancel, only a new hero is removed; this takes the last roster entry, which
                // is the one Hero added as long as nothing else has been appended since.
                if (saved)
                    DismissCompleted?.Invoke();
                else if (heroId is null)
                    warband.Warriors.RemoveAt(warband.Warriors.Count - 1);
            });

        /// <summary>The hero to edit; a new one joins the roster for the editor to save in its place, and leaves it if cancelled.</summary>
        private static Warrior Hero(Warband warband, string? heroId, string heroName)
        {
            if (heroId is not null)
                return warband.Warriors.First(w => w.Id.ToString() == heroId);
            // The new hero goes into the roster before the editor opens, and the editor receives
            // that same instance by index from the end.
            warband.Warriors.Add(new Warrior { Name = heroName, Kind = WarriorKind.Hero });
            return warband.Warriors[^1];
        }
    }

    public class AnyHeroEditPopup(AnyHeroEditPopupViewModel vm) : DialogPopup<bool>(new WarriorEditDialog(vm));
}
