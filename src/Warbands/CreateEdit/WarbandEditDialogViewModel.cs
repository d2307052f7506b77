/*
 * Runs as a seven-step wizard when built without a warband, and as a single page over a stored
 * warband otherwise. In edit mode every On(step) test is true, so all panels show at once.
 * Recruits live as drafts: RecruitedRows holds one row per warrior archetype with hero name slots
 * or henchman group drafts, and RecruitedHiredSwordRows holds the hired swords. Every change goes
 * through Refresh, because treasury, roster and recap values are computed on each read. Save turns
 * the drafts into Warrior objects, reusing each draft's stored warrior, and keeps any warrior the
 * editor never loaded.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>
/// A new warband step by step (wizard mode: archetype and name, recruits within the starting treasury,
/// their kit, names, hired swords and their names, recap), or the recruits of a stored warband on one
/// page (edit mode). Save stores the warband and makes it current; Cancel changes nothing.
/// </summary>
public partial class WarbandEditDialogViewModel : RecruitKitViewModel
{
    private enum Step { Archetype, Recruits, Equipment, Names, Mercenaries, HiredSwordNames, Recap }

    /// <summary>
    /// Null in wizard mode; in edit mode it is the warband that Save changes in place.
    /// </summary>
    private readonly Warband? _warband;
    /// <summary>
    /// The warriors that became drafts; Save replaces exactly these and keeps every other warrior
    /// of the warband as it was.
    /// </summary>
    private readonly List<Warrior> _loaded = [];
    private Step _step;
    /// <summary>
    /// Gold is measured against the state at opening: _budget is the treasury then, or the
    /// archetype's starting treasury, and _costAtOpen and _ratingAtOpen are the draft totals then,
    /// so only the difference counts. Both stay 0 in wizard mode.
    /// </summary>
    private int _budget, _costAtOpen, _ratingAtOpen;

    public WarbandEditDialogViewModel()
    {
        ShowHiredSwordDetailCommand = new AsyncRelayCommand<HiredSword>(h => LibraryDetails.ShowAsync(h!));
        AddHiredSwordCommand = new RelayCommand<HiredSword>(h => { RecruitedHiredSwordRows.Add(new(h!)); Refresh(); });
        RemoveHiredSwordCommand = new RelayCommand<HiredSwordRecruitRow>(h => { RecruitedHiredSwordRows.Remove(h!); Refresh(); });
    }

    public WarbandEditDialogViewModel(Warband warband) : this()
    {
        _warband = warband;
        Name = warband.Name;
        // Setting Archetype runs OnArchetypeChanged, which clears all rows and resets the budget,
        // so warriors must be loaded after this line and _budget overwritten afterwards.
        Archetype = DataStore.WarbandArchetypes.ById(warband.ArchetypeId);
        foreach (var warrior in warband.Warriors.Where(w => w.Status == WarriorStatus.Active))
        {
            if (warrior.Kind == WarriorKind.HiredSword && DataStore.HiredSwords.ById(warrior.ArchetypeId) is { } hiredSword)
                RecruitedHiredSwordRows.Add(new(hiredSword) { Source = warrior, Name = warrior.Name });
            else if (warrior.Kind is WarriorKind.Hero or WarriorKind.Henchman && Row(warrior.ArchetypeId) is { } row && row.IsHero == warrior.IsHero)
            {
                // A hero or henchman is loaded only when its archetype resolves and the row's hero
                // flag matches the warrior's; a hero becomes a name slot, and a henchman becomes a
                // group draft with its stored count.
                if (row.IsHero)
                    row.NameSlots.Add(new(row.Archetype, warrior) { Source = warrior });
                else
                    row.HenchmanGroupDrafts.Add(new(row.Archetype, warrior) { Source = warrior, Count = warrior.Count });
            }
            else
                continue;
            // Only warriors that became drafts reach this line; the others leave through continue
            // and come out of Save untouched.
            _loaded.Add(warrior);
        }
        _budget = warband.Treasury;
        // Read with every draft loaded, so edit mode starts at the stored treasury: with treasury
        // 120 and drafts costing 300, adding a 25-gold henchman makes Cost 325 and leaves 95.
        _costAtOpen = Cost;
        _ratingAtOpen = Rating;
        Refresh();
    }

    public string DialogTitle => _warband?.Name ?? Strings.Get("WarbandsCreateTitle");
    public bool IsWizardMode => _warband is null;
    public LoadingState Loading { get; } = new();
    public List<WarbandArchetype> Archetypes => DataStore.WarbandArchetypes;

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(NextCommand), nameof(SaveCommand))]
    public partial string Name { get; set; } = "";

    [ObservableProperty]
    public partial WarbandArchetype? Archetype { get; set; }

    /// <summary>The warband was playing before it was entered here: its recruits cost no gold.</summary>
    [ObservableProperty]
    public partial bool IsExistingWarband { get; set; }

    [ObservableProperty]
    public partial string? NamesError { get; set; }

    [ObservableProperty]
    public partial string? HiredSwordNamesError { get; set; }

    public ObservableCollection<WarriorRecruitRow> RecruitedRows { get; } = [];
    public ObservableCollection<HiredSwordRecruitRow> RecruitedHiredSwordRows { get; } = [];
    /// <summary>
    /// Hired swords with no restriction list are always offered; restricted ones appear only for a
    /// listed archetype, and none while Archetype is null.
    /// </summary>
    public IEnumerable<HiredSword> HiredSwords => DataStore.HiredSwords.Where(h => h.RestrictedWarbands.Count == 0 || h.RestrictedWarbands.Any(w => w.Id == Archetype?.Id));

    public ICommand ShowHiredSwordDetailCommand { get; }
    public ICommand AddHiredSwordCommand { get; }
    public ICommand RemoveHiredSwordCommand { get; }

    /// <summary>
    /// Each tab flag is true only on its own step in wizard mode and always true in edit mode; the
    /// recap is the one exception, shown only in wizard mode.
    /// </summary>
    public bool IsArchetypeTab => On(Step.Archetype);
    public bool IsRecruitsTab => On(Step.Recruits);
    public bool IsRecruitmentTab => On(Step.Recruits) || On(Step.Equipment) || On(Step.Names);
    public bool IsEquipmentTab => On(Step.Equipment);
    public bool IsWarriorNamesTab => On(Step.Names);
    public bool IsRecruitedRowsTab => On(Step.Recruits) || On(Step.Equipment);
    public bool IsMercenariesTab => On(Step.Mercenaries);
    public bool IsHiredSwordNamesTab => On(Step.HiredSwordNames);
    public bool IsRecapTab => IsWizardMode && _step == Step.Recap;
    public bool CanGoBack => _step > Step.Archetype;
    public bool IsLastStep => _step == Step.Recap;

    /// <summary>
    /// With IsExistingWarband set, recruits cost nothing; otherwise only the cost added since
    /// opening is spent. Wizard example: a starting treasury of 500 with three 25-gold henchmen and
    /// a 60-gold hero leaves 500 - 135 = 365.
    /// </summary>
    public int RemainingTreasury => _budget - (IsExistingWarband ? 0 : Cost - _costAtOpen);
    public string RemainingTreasuryDisplay => string.Format(Strings.Get("WarbandsTreasuryLeft"), RemainingTreasury);
    public string? EquipmentError => RemainingTreasury < 0 ? string.Format(Strings.Get("WarbandsOverTreasury"), -RemainingTreasury) : null;
    public string RecapTitle => $"{Name} ({Archetype?.Name})";
    /// <summary>
    /// Counts figures (one per hero slot, Count per henchman group, one per hired sword) against
    /// the archetype's maximum.
    /// </summary>
    public string RosterCountDisplay => string.Format(Strings.Get("WarbandsRosterCount"), AllSlots.Sum(Figures) + RecruitedHiredSwordRows.Count, Archetype?.MaxWarriors);
    public string RecapRatingDisplay => string.Format(Strings.Get("WarbandsRating"), Rating);
    public string RecapWyrdstoneDisplay => string.Format(Strings.Get("WarbandsWyrdstone"), _warband?.WyrdstoneShards ?? 0);

    /// <summary>What the roster above the lines does not show: skills, spells, mutations, injuries; and the hired swords.</summary>
    public IEnumerable<WarbandRecapLine> RecapLines =>
    [
        .. AllSlots.Select(s => new WarbandRecapLine(s.Name, string.Join(", ", s.Skills.Concat<object>(s.Spells).Concat(s.Mutations).Concat(s.Injuries)))).Where(l => l.HasDetails),
        .. RecruitedHiredSwordRows.Select(h => new WarbandRecapLine(h.Name, h.HiredSword.Name)),
    ];

    protected override IEnumerable<RecruitSlot> Slots => AllSlots;
    protected override IEnumerable<MagicSchool> Schools => Archetype?.MagicSchools ?? [];

    private IEnumerable<RecruitSlot> AllSlots => RecruitedRows.SelectMany(r => r.Slots);
    /// <summary>
    /// A henchman group pays its unit cost once per figure, so 3 figures at 25 cost 75; hired
    /// swords add their hire cost.
    /// </summary>
    private int Cost => AllSlots.Sum(s => Figures(s) * s.Cost) + RecruitedHiredSwordRows.Sum(h => h.HiredSword.HireCost);
    /// <summary>
    /// Each figure is worth RatingPerWarrior plus its experience, taken from its stored warrior
    /// when there is one and otherwise from the archetype's starting experience; hired swords add
    /// their base rating.
    /// </summary>
    private int Rating => AllSlots.Sum(s => Figures(s) * (EndOfGameTables.RatingPerWarrior + (s.Source?.Experience ?? s.Archetype.StartingExperience))) + RecruitedHiredSwordRows.Sum(h => h.HiredSword.BaseRating);

    private static int Figures(RecruitSlot slot) => slot is HenchmanGroupDraft group ? group.Count : 1;

    private bool On(Step step) => !IsWizardMode || _step == step;

    /// <summary>
    /// A new archetype discards all drafts and hired swords, starts one empty row per warrior of
    /// that archetype, and takes its starting treasury as the budget.
    /// </summary>
    partial void OnArchetypeChanged(WarbandArchetype? value)
    {
        RecruitedRows.Clear();
        RecruitedHiredSwordRows.Clear();
        foreach (var warrior in value?.Warriors ?? [])
            RecruitedRows.Add(new(warrior));
        _budget = value?.StartingTreasury ?? 0;
        Refresh();
    }

    partial void OnIsExistingWarbandChanged(bool value) => Refresh();

    /// <summary>Counts, gold, the step's panels and the buttons follow the drafts.</summary>
    protected override void Refresh()
    {
        // Row counts come from the drafts and must be updated before the notification; an empty
        // name tells bindings that every property changed, and the commands are told separately
        // because CanExecute is not a property.
        foreach (var row in RecruitedRows)
            row.Count = row.Slots.Sum(Figures);
        OnPropertyChanged(string.Empty);
        NextCommand.NotifyCanExecuteChanged();
        SaveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Returns the existing row for the archetype, or adds one from the library when the warband
    /// archetype has none; null for an unknown id makes the constructor skip that warrior.
    /// </summary>
    private WarriorRecruitRow? Row(string archetypeId)
    {
        if (RecruitedRows.FirstOrDefault(r => r.Archetype.Id == archetypeId) is { } row)
            return row;
        if (DataStore.WarriorArchetypes.ById(archetypeId) is not { } archetype)
            return null;
        RecruitedRows.Add(row = new(archetype));
        return row;
    }

    /// <summary>
    /// Next and Save stay disabled until an archetype and a non-blank name are set and the treasury
    /// is not overspent.
    /// </summary>
    private bool CanGoNext() => Archetype is not null && !string.IsNullOrWhiteSpace(Name) && RemainingTreasury >= 0;

    /// <summary>The names the current step (every step in edit mode) asks for.</summary>
    private bool Validate()
    {
        // In wizard mode only the step on screen is checked, because the tab flags are true just
        // for that step; in edit mode both checks run. An error is cleared when its step is not
        // shown.
        var required = Strings.Get("WarbandsNamesRequired");
        NamesError = IsWarriorNamesTab && AllSlots.Any(s => string.IsNullOrWhiteSpace(s.Name)) ? required : null;
        HiredSwordNamesError = IsHiredSwordNamesTab && RecruitedHiredSwordRows.Any(h => string.IsNullOrWhiteSpace(h.Name)) ? required : null;
        return NamesError is null && HiredSwordNamesError is null;
    }

    [RelayCommand]
    private void Back()
    {
        _step--;
        Refresh();
    }

    [RelayCommand(CanExecute = nameof(CanGoNext))]
    private void Next()
    {
        if (!Validate())
            return;
        _step++;
        Refresh();
    }

    [RelayCommand(CanExecute = nameof(CanGoNext))]
    private void Save()
    {
        if (!Validate())
            return;
        var warband = _warband ?? new Warband { ArchetypeId = Archetype!.Id };
        // Only the change since opening is added, so any rating the stored warband holds beyond
        // its drafts is kept.
        warband.Rating += Rating - _ratingAtOpen;
        // Order: hero and henchman drafts (Apply writes each draft onto its stored warrior or a
        // fresh recruit), then hired swords, then warriors that were never loaded; a loaded
        // warrior whose draft was removed is not carried over.
        warband.Warriors =
        [
            .. AllSlots.Select(s => s.Apply(s.Source ?? Recruit(s))),
            .. RecruitedHiredSwordRows.Select(Hire),
            .. warband.Warriors.Except(_loaded),
        ];
        warband.Name = Name;
        // The warband keeps the gold left after this recruitment, which may already have been
        // reduced by earlier edits.
        warband.Treasury = RemainingTreasury;
        if (_warband is null)
            DataStore.Warbands.Add(warband);
        DataStore.Current = warband;
        StorageService.Save();
        Close(true);
    }

    /// <summary>
    /// A name slot becomes a hero and any other slot a henchman; the stats are deep-copied so the
    /// warrior shares nothing with the archetype, and a missing effective cost counts as 0.
    /// </summary>
    internal static Warrior Recruit(RecruitSlot slot) => new()
    {
        ArchetypeId = slot.Archetype.Id,
        Kind = slot is WarriorNameSlot ? WarriorKind.Hero : WarriorKind.Henchman,
        Stats = Copy(slot.Archetype.Stats),
        StartingCost = slot.Archetype.EffectiveCost ?? 0,
        Experience = slot.Archetype.StartingExperience,
        GainsExperience = !slot.Archetype.NeverGainsExperience,
        CanUseEquipment = slot.Archetype.CanUseEquipment,
    };

    internal static Warrior Hire(HiredSwordRecruitRow row)
    {
        // A stored hired sword is reused and only renamed; a new one gets copied stats and a copy
        // of each starting equipment entry.
        var warrior = row.Source ?? new Warrior
        {
            ArchetypeId = row.HiredSword.Id,
            Kind = WarriorKind.HiredSword,
            Stats = Copy(row.HiredSword.Stats),
            StartingCost = row.HiredSword.HireCost,
            Equipment = [.. row.HiredSword.StartingEquipment.Select(e => new WarriorEquipment { Item = DataStore.Copy(e) })],
        };
        warrior.Name = row.Name;
        return warrior;
    }

    /// <summary>
    /// A JSON round trip gives a deep copy that shares no references with the source.
    /// </summary>
    private static WarriorStats Copy(WarriorStats stats) => JsonSerializer.Deserialize<WarriorStats>(JsonSerializer.Serialize(stats))!;

    [RelayCommand]
    private void IncrementRecruit(WarriorRecruitRow row)
    {
        // A MaxCount of 0 or less means no limit; with MaxCount 2, a row already at Count 2
        // ignores the tap.
        if (row.Archetype.MaxCount > 0 && row.Count >= row.Archetype.MaxCount)
            return;
        // A hero adds a name slot; a henchman joins the last group, and only the first henchman
        // starts a group, which is named after the archetype.
        if (row.IsHero)
            row.NameSlots.Add(new(row.Archetype));
        else if (row.HenchmanGroupDrafts.LastOrDefault() is { } group)
            group.Count++;
        else
            row.HenchmanGroupDrafts.Add(new(row.Archetype) { Name = row.Archetype.Name });
        Refresh();
    }

    [RelayCommand]
    private void DecrementRecruit(WarriorRecruitRow row)
    {
        // Removes the last hero slot, or one figure from the last henchman group, and removes that
        // group when its count reaches 0.
        if (row.IsHero && row.NameSlots.Count > 0)
            row.NameSlots.RemoveAt(row.NameSlots.Count - 1);
        else if (row.HenchmanGroupDrafts.LastOrDefault() is { } group && --group.Count == 0)
            row.HenchmanGroupDrafts.Remove(group);
        Refresh();
    }

    [RelayCommand]
    private Task ShowWarriorDetail(WarriorRecruitRow row) => LibraryDetails.ShowAsync(row.Archetype);

    /// <summary>Half of the group's figures form a new group with a copy of its kit (and of a stored group's profile and experience).</summary>
    [RelayCommand]
    private void SplitHenchmanGroupDraft(HenchmanGroupDraft group)
    {
        // First throws when no row holds the group, so the command expects a group shown in this
        // dialog.
        var groups = RecruitedRows.First(r => r.HenchmanGroupDrafts.Contains(group)).HenchmanGroupDrafts;
        // The draft is written onto a copy of its stored warrior (or a blank one) and copied
        // again, so the twin shares no kit with the original; a new Id keeps the two apart.
        var twin = DataStore.Copy(group.Apply(DataStore.Copy(group.Source ?? new Warrior())));
        twin.Id = Guid.NewGuid();
        // Integer halving: 5 figures give 2 to the new group and leave 3. The twin counts as
        // stored only when the original was.
        var split = new HenchmanGroupDraft(group.Archetype, twin) { Count = group.Count / 2, Source = group.Source is null ? null : twin };
        group.Count -= split.Count;
        // The new group goes straight after the one it came from.
        groups.Insert(groups.IndexOf(group) + 1, split);
        Refresh();
    }

    [RelayCommand]
    private void RemoveHenchmanGroupDraft(HenchmanGroupDraft group)
    {
        foreach (var row in RecruitedRows)
            row.HenchmanGroupDrafts.Remove(group);
        Refresh();
    }

    /// <summary>
    /// The slot is passed to CanExecute: equipment only for archetypes that can use it, skills only
    /// for hero slots, spells only for spellcasters, mutations only where the archetype can buy
    /// them, and injuries always.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanAddEquipment))] private Task AddEquipment(RecruitSlot slot) => AddEquipmentTo(slot);
    [RelayCommand(CanExecute = nameof(CanAddSkill))] private Task AddSkill(RecruitSlot slot) => AddSkillTo(slot);
    [RelayCommand(CanExecute = nameof(CanAddSpell))] private Task AddSpell(RecruitSlot slot) => AddSpellTo(slot);
    [RelayCommand(CanExecute = nameof(CanAddMutation))] private Task AddMutation(RecruitSlot slot) => AddMutationTo(slot);
    [RelayCommand] private Task AddInjury(RecruitSlot slot) => AddInjuryTo(slot);

    [RelayCommand(CanExecute = nameof(CanAddSpell))]
    private async Task ShowSpellRollDialog(RecruitSlot slot)
    {
        // A rolled spell already on the slot is not added again, and a null result adds nothing.
        if (await new SpellRollDialog(new SpellRollDialogViewModel(Schools)).ShowAsync() is { } spell && slot.Spells.All(x => x.Item.Id != spell.Id))
            slot.Spells.Add(new() { Item = DataStore.Copy(spell) });
        Refresh();
    }

    private static bool CanAddEquipment(RecruitSlot? slot) => slot?.Archetype.CanUseEquipment == true;
    private static bool CanAddSkill(RecruitSlot? slot) => slot is WarriorNameSlot;
    private static bool CanAddSpell(RecruitSlot? slot) => slot?.Archetype.IsSpellcaster == true;
    private static bool CanAddMutation(RecruitSlot? slot) => slot?.Archetype.CanBuyMutations == true;
}
