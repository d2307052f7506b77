/*
 * Adds the exploration steps to the end-of-game wizard through partial hooks. These hooks decide
 * which steps show and prepare their inputs, decide when each step may be left, add to rating and
 * gold, and write the results at Finish. Inputs are text or picks whose setters go through
 * Explore, so each change runs RefreshExploration. That recomputes the two stored errors and
 * raises a change for every property. Choosing another exploration result clears its inputs, and
 * errors for empty inputs show only after leaving a step has been tried.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Warriors.Create;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// The exploration part of the wizard: the exploration dice and the shards they find; the result
/// their matching dice trigger (a library ExplorationOutcome) and its finds; the wyrdstone sale; the
/// veterans on offer; the rare items searched for, then bought within the gold and shards left.
/// Finish writes shards, gold, items, new warriors and the blessing into the warband; the shared-out
/// experience counts through WarriorOutcomeRow.Bonus. Every input refreshes every value shown.
/// </summary>
public partial class EndOfGamePageViewModel
{
    /// <summary>
    /// Gathered once per type from the public properties; the step shown is left out so that a
    /// refresh never re-notifies it.
    /// </summary>
    private static readonly string[] ExplorationRefreshed = [.. typeof(EndOfGamePageViewModel).GetProperties().Select(p => p.Name).Where(n => n != nameof(CurrentStepKind))];
    /// <summary>
    /// Set the first time leaving the result step is tried and reset when another result is chosen;
    /// until then, empty result rolls show no error.
    /// </summary>
    private bool _resultChecked;
    private int _warbandSize;
    private string? _equippedGroup, _blessedWeapon;

    partial void ExplorationStart(Warband warband)
    {
        // Counts figures rather than entries, so a henchman group of three adds 3. It is taken
        // when the wizard starts, so the sale price uses the size at the game's end.
        _warbandSize = warband.Warriors.Where(w => w.Status == WarriorStatus.Active).Sum(w => w.Count);
        // Handing out experience changes the remaining pool shown on the page, so each row's
        // change refreshes everything.
        foreach (var row in WarriorRows)
            row.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(WarriorOutcomeRow.DistributedExplorationExperience)) RefreshExploration(); };
    }

    partial void ExplorationSteps(EndOfGameStepKind kind, ref IEnumerable<object?>? items)
    {
        switch (kind)
        {
            case EndOfGameStepKind.ExplorationRoll:
                // One die per active hero, plus the victory dice. Existing entries are kept, so
                // rolls typed earlier survive moving back and forth, and only the surplus at the
                // end is removed.
                var dice = _warband.Warriors.Count(w => w.Kind == WarriorKind.Hero && w.Status == WarriorStatus.Active) + (IsVictory ? ExplorationTables.VictoryDice : 0);
                while (ExplorationDice.Count > dice)
                    ExplorationDice.RemoveAt(ExplorationDice.Count - 1);
                while (ExplorationDice.Count < dice)
                    ExplorationDice.Add(new(RefreshExploration));
                break;
            // The outcome is replaced only when the trigger differs, because replacing it clears
            // every input of the result step.
            case EndOfGameStepKind.ExplorationResult when ResolvedExplorationOutcome != TriggeredExplorationResult:
                ResolvedExplorationOutcome = TriggeredExplorationResult;
                break;
            case EndOfGameStepKind.RareItems:
                // A row that already had an entry keeps it, and so keeps its roll; heroes out of
                // action do not search.
                RareItemSearchEntries = [.. WarriorRows.Where(r => r.Warrior.Kind == WarriorKind.Hero && !r.IsOutOfAction)
                    .Select(r => RareItemSearchEntries.FirstOrDefault(e => e.Row == r) ?? new(r, RefreshExploration))];
                break;
            case EndOfGameStepKind.RareItemPurchase:
                // Rebuilt on each visit, so a changed search roll adds or drops its item here.
                RareItemsWithResults = [.. RareItemSearchEntries.Where(e => e.Found)];
                break;
        }
        // A step is shown only when it has something to do; otherwise items keeps the value it
        // came in with.
        if (kind switch
        {
            EndOfGameStepKind.ExplorationRoll => ExplorationDice.Count > 0,
            EndOfGameStepKind.ExplorationResult => HasExplorationResult,
            EndOfGameStepKind.WyrdstoneSale => MaxShardsToSell > 0,
            EndOfGameStepKind.AvailableVeterans => true,
            EndOfGameStepKind.RareItems => RareItemSearchEntries.Count > 0,
            EndOfGameStepKind.RareItemPurchase => RareItemsWithResults.Count > 0,
            _ => false,
        })
            items = Once;
    }

    partial void ExplorationCanLeave(EndOfGameStepKind kind, object? item, ref bool canLeave)
    {
        // The |= keeps the flag true once set, so later refreshes still treat empty result rolls
        // as errors.
        _resultChecked |= kind == EndOfGameStepKind.ExplorationResult;
        IEnumerable<ExplorationEntry> entries = kind switch { EndOfGameStepKind.ExplorationResult => IndependentOutcomeEntries, EndOfGameStepKind.RareItems => RareItemSearchEntries, _ => [] };
        // Marking the entries as checked makes their empty rolls count as errors before the gate
        // below reads them.
        foreach (var entry in entries)
            entry.Checked = true;
        // Refreshes before the gate so the stored errors reflect the checked state.
        RefreshExploration();
        // The &= lets a refusal made before this hook stand.
        canLeave &= kind switch
        {
            EndOfGameStepKind.ExplorationRoll => ExplorationDice.All(d => d.RollError is null),
            EndOfGameStepKind.ExplorationResult => IndependentOutcomeEntries.All(e => e.CheckRollError is null) && new[]
                { BonusStatTestError, ExplorationDoubleRollError, ExplorationFindsError, ArtefactRollError, DistributedExperienceError, EquippedHenchmanError, FreeHiredSwordError }.All(e => e is null),
            EndOfGameStepKind.AvailableVeterans => VeteranExperienceRollError is null,
            EndOfGameStepKind.RareItems => RareItemSearchEntries.All(e => e.RollError is null),
            EndOfGameStepKind.RareItemPurchase => !IsRareItemPurchaseBlocked && !IsRareItemPurchaseWyrdstoneBlocked,
            _ => true,
        };
    }

    /// <summary>
    /// Each figure gained, the free henchman or the one joining an equipped group, adds
    /// RatingPerWarrior. The joining figure also adds that group's experience after the game, and
    /// each free hired sword adds its base rating.
    /// </summary>
    partial void ExplorationRating(ref int rating) =>
        rating += EndOfGameTables.RatingPerWarrior * ((ResolvedFreeHenchman is null ? 0 : 1) + (EquippedGroup is null ? 0 : 1)) + (EquippedGroup?.ExperienceAfterGame ?? 0) + FreeHiredSwordChipItems.Sum(s => s.BaseRating);

    partial void ExplorationGold(ref int gold) => gold += ExplorationGoldChange;

    partial void ExplorationFinish(Warband warband)
    {
        warband.Treasury += ExplorationGoldChange;
        // Shards sold can come from stock, so this sum may be negative and lower the stock: 1
        // found, 3 sold and none spent takes 2 from stock.
        warband.WyrdstoneShards += FoundShards - ShardsToSell - Bought.Sum(e => e.ShardCost);
        foreach (var item in FoundItems)
            AddToStash(warband, item);
        if (ResolvedFreeHenchman is { } henchman)
            warband.Warriors.Add(Recruit.From(henchman, WarriorKind.Henchman));
        warband.Warriors.AddRange(FreeHiredSwordChipItems.Select(s => Recruit.From(s, WarriorKind.HiredSword)));
        // The joining figure's equipment was already paid for through ExplorationGoldChange.
        if (EquippedGroup is { } group)
            group.Warrior.Count++;
        // Applied only when the library has a rule with the id "blessed"; the rule is added to the
        // Item of the chosen equipment entry.
        if (BlessedWeapon is { } weapon && DataStore.SpecialRules.ById("blessed") is { } blessed)
            weapon.Item.SpecialRules.Add(blessed);
        // The reroll carries to the next game only when this outcome grants it and its finds were
        // made; in every other case it is cleared.
        warband.ExplorationReroll = FindsMade && ResolvedExplorationOutcome?.Reroll == true;
    }

    private void Explore<TValue>(ref TValue field, TValue value)
    {
        field = value;
        RefreshExploration();
    }

    /// <summary>Updates the errors kept as values and tells the page that every value may have changed (but the step shown).</summary>
    private void RefreshExploration()
    {
        // These two errors are stored rather than computed, so they are set here before the change
        // notifications go out.
        ArtefactRollError = ShowArtefactRoll ? RollError(ArtefactRoll, ExplorationTables.Die) : null;
        // An unparsed pool is reported first. Handing out more than the pool is always an error,
        // as with 5 given from a pool of 4. Leaving some unassigned, as with 2 given from 4,
        // counts only once Next was tried.
        DistributedExperienceError = !HasDistributedHeroExperienceGrant ? null : RollError(DistributedExperienceTotal, ResolvedExplorationOutcome!.Experience!)
            ?? (DistributedExperienceRemaining < 0 || DistributedExperienceRemaining > 0 && _resultChecked
                ? string.Format(Strings.Get("EndOfGameExperienceShareError"), ExperiencePool) : null);
        foreach (var name in ExplorationRefreshed)
            OnPropertyChanged(name);
    }

    /// <summary>The error of a roll of the result step: empty ones count once Next was tried there.</summary>
    private string? RollError(string? text, string dice) => ExplorationEntry.Error(dice, text, _resultChecked);
    /// <summary>
    /// Rolls and formats as text, so auto-rolled values pass through the same setters and parsing
    /// as typed ones.
    /// </summary>
    private static string Rolled(string dice) => ExplorationTables.Roll(dice).ToString();
    private static string TreasuryLeft(int gold) => string.Format(Strings.Get("WarbandsTreasuryLeft"), gold);

    // Exploration dice: one left empty is not rolled (its hero was out of action)
    public ObservableCollection<ExplorationDieEntry> ExplorationDice { get; } = [];
    /// <summary>
    /// Compared with the localized label, so it follows the result picked on an earlier step.
    /// </summary>
    private bool IsVictory => SelectedResult == Strings.Get("EndOfGameResultVictory");
    /// <summary>
    /// Shown while the last die, the one the victory adds, is still empty.
    /// </summary>
    public bool ShowPendingExplorationBonusDieReminder => IsVictory && ExplorationDice.LastOrDefault()?.Roll is null;
    public bool ShowCatacombRerollReminder => _warband.ExplorationReroll;
    /// <summary>
    /// Empty dice are skipped, so they add no shards and match no result.
    /// </summary>
    private List<int> ExplorationRolls => [.. ExplorationDice.Select(d => d.Roll).OfType<int>()];
    private int BaselineShards => ExplorationTables.Shards(ExplorationRolls.Sum());
    public string BaselineWyrdstoneShardsFoundDisplay => string.Format(Strings.Get("EndOfGameShardsFound"), BaselineShards);
    /// <summary>The outcome of the most matching dice, the highest of equal counts.</summary>
    public ExplorationOutcome? TriggeredExplorationResult => DataStore.ExplorationOutcomes
        .Where(o => o.Roll.Length > 1 && o.Roll.All(c => c == o.Roll[0]) && ExplorationRolls.Count(r => r == o.Roll[0] - '0') >= o.Roll.Length)
        .MaxBy(o => (o.Roll.Length, o.Roll[0]));
    public bool HasExplorationResult => TriggeredExplorationResult is not null;

    // Exploration result
    [ObservableProperty] public partial ExplorationOutcome? ResolvedExplorationOutcome { get; set; }

    /// <summary>Another result starts from empty rolls and choices.</summary>
    partial void OnResolvedExplorationOutcomeChanged(ExplorationOutcome? value)
    {
        // Clearing these keeps rolls and picks made for one result from counting toward another;
        // setting each row's share to 0 also fires that row's refresh handler.
        _resultChecked = false;
        (_equippedGroup, _blessedWeapon) = (null, null);
        FreeHiredSwordChipItems.Clear();
        foreach (var row in WarriorRows)
            row.DistributedExplorationExperience = 0;
        // Each check gets a fresh entry wired to refresh; a null outcome gives no entries.
        IndependentOutcomeEntries = [.. value?.Checks.Select(c => new IndependentOutcomeEntry(c, RefreshExploration)) ?? []];
        (BonusStatTestRoll, ExplorationDoubleDie1, ExplorationDoubleDie2, ArtefactRoll, DistributedExperienceTotal) = (null, null, null, null, null);
        (ExplorationItemQuantity, ExplorationGoldAmount) = (Fixed(value?.Quantity ?? "1"), Fixed(value?.Gold));
    }

    /// <summary>
    /// A value without "D" is a fixed amount and goes straight into its field; dice notation and
    /// null give null, which leaves the field empty for a roll. With no Quantity, the item count is
    /// fixed at "1".
    /// </summary>
    private static string? Fixed(string? dice) => dice?.Contains('D') == false ? dice : null;

    /// <summary>Shards, gold and the item are found once the test is passed and the double rolled, where the result asks for them.</summary>
    private bool FindsMade => (!HasBonusStatTest || ExplorationTables.Parse(ExplorationTables.Die, BonusStatTestRoll) <= LeaderStat) && (!ShowDoubleRollCheck || DoubleRolled);

    public bool HasBonusStatTest => ResolvedExplorationOutcome?.Test is not null;
    public string? BonusStatTestRoll { get; set => Explore(ref field, value); }
    public string BonusStatTestRollPlaceholder => ExplorationTables.Die;
    public ICommand AutoRollBonusStatTestCommand => field ??= new RelayCommand(() => BonusStatTestRoll = Rolled(ExplorationTables.Die));
    /// <summary>
    /// The leader is the first row whose archetype is in the Captains category; with no such row,
    /// LeaderStat is null.
    /// </summary>
    public WarriorOutcomeRow? BonusStatTestLeader => WarriorRows.FirstOrDefault(r => DataStore.WarriorArchetypes.ById(r.Warrior.ArchetypeId)?.Category == WarriorArchetype.Captains);
    public string? BonusStatTestFieldLabel => ResolvedExplorationOutcome?.Test;
    /// <summary>
    /// Reads the stat named by the outcome's Test through reflection. An unknown name or a missing
    /// leader gives null, and &lt;= against null is false in FindsMade, so the finds are then not
    /// made.
    /// </summary>
    private int? LeaderStat => BonusStatTestLeader?.Warrior.Stats is { } stats && ResolvedExplorationOutcome?.Test is { } stat ? (int?)typeof(WarriorStats).GetProperty(stat)?.GetValue(stats) : null;
    public string? BonusStatTestStatValue => LeaderStat?.ToString();
    public string? BonusStatTestError => HasBonusStatTest ? RollError(BonusStatTestRoll, ExplorationTables.Die) : null;

    public bool ShowDoubleRollCheck => ResolvedExplorationOutcome?.Double == true;
    public string? ExplorationDoubleDie1 { get; set => Explore(ref field, value); }
    public string? ExplorationDoubleDie2 { get; set => Explore(ref field, value); }
    public ICommand AutoRollExplorationDoubleDie1Command => field ??= new RelayCommand(() => ExplorationDoubleDie1 = Rolled(ExplorationTables.Die));
    public ICommand AutoRollExplorationDoubleDie2Command => field ??= new RelayCommand(() => ExplorationDoubleDie2 = Rolled(ExplorationTables.Die));
    /// <summary>
    /// Both dice must parse and show the same number.
    /// </summary>
    private bool DoubleRolled => ExplorationTables.Parse(ExplorationTables.Die, ExplorationDoubleDie1) is { } die && die == ExplorationTables.Parse(ExplorationTables.Die, ExplorationDoubleDie2);
    /// <summary>
    /// The first die's error is reported before the second's.
    /// </summary>
    public string? ExplorationDoubleRollError => ShowDoubleRollCheck ? RollError(ExplorationDoubleDie1, ExplorationTables.Die) ?? RollError(ExplorationDoubleDie2, ExplorationTables.Die) : null;

    public List<IndependentOutcomeEntry> IndependentOutcomeEntries { get; private set; } = [];
    public bool IsIndependentThresholdResult => IndependentOutcomeEntries.Count > 0;

    public bool HasExplorationItem => ResolvedExplorationOutcome?.Item is not null;
    /// <summary>
    /// An unparsed quantity gives 0 items.
    /// </summary>
    public WarbandEquipment? BonusStatTestItem => FindsMade && ResolvedExplorationOutcome?.Item is { } item ? new() { Item = item, Quantity = ItemQuantity ?? 0 } : null;
    /// <summary>
    /// Only dice notation needs a roll; a fixed quantity was already filled in when the outcome was
    /// chosen.
    /// </summary>
    public bool ShowExplorationItemQuantityRoll => Fixed(ResolvedExplorationOutcome?.Quantity) is null && ResolvedExplorationOutcome?.Quantity is not null;
    public string? ExplorationItemQuantity { get; set => Explore(ref field, value); }
    public ICommand AutoRollExplorationItemQuantityCommand => field ??= new RelayCommand(() => ExplorationItemQuantity = Rolled(ResolvedExplorationOutcome!.Quantity!));
    /// <summary>
    /// Parses against the outcome's quantity dice, or against "1" when the outcome gives none.
    /// </summary>
    private int? ItemQuantity => ExplorationTables.Parse(ResolvedExplorationOutcome?.Quantity ?? "1", ExplorationItemQuantity);

    public bool IsExplorationGold => ResolvedExplorationOutcome?.Gold is not null;
    public bool ShowExplorationGoldRoll => IsExplorationGold && Fixed(ResolvedExplorationOutcome!.Gold) is null;
    public string? ExplorationGoldAmount { get; set => Explore(ref field, value); }
    public ICommand AutoRollExplorationGoldCommand => field ??= new RelayCommand(() => ExplorationGoldAmount = Rolled(ResolvedExplorationOutcome!.Gold!));
    /// <summary>
    /// No gold before the finds are made or while the amount is unparsed.
    /// </summary>
    private int GoldFound => FindsMade && ResolvedExplorationOutcome?.Gold is { } gold ? ExplorationTables.Parse(gold, ExplorationGoldAmount) ?? 0 : 0;
    /// <summary>The error of the gold or item quantity roll, once the finds are made.</summary>
    public string? ExplorationFindsError => !FindsMade ? null
        : (IsExplorationGold ? RollError(ExplorationGoldAmount, ResolvedExplorationOutcome!.Gold!) : null) ?? (HasExplorationItem ? RollError(ExplorationItemQuantity, ResolvedExplorationOutcome!.Quantity ?? "1") : null);

    public bool ShowArtefactRoll => ResolvedExplorationOutcome?.Artefacts.Count > 0;
    public string? ArtefactRoll { get; set => Explore(ref field, value); }
    public ICommand AutoRollArtefactCommand => field ??= new RelayCommand(() => ArtefactRoll = Rolled(ExplorationTables.Die));
    public string? ArtefactRollError { get; set; }
    /// <summary>
    /// A die above the number of artefacts takes the last one: with 3 artefacts, a 5 gives index
    /// Min(5, 3) - 1 = 2.
    /// </summary>
    public WarbandEquipment? ResolvedArtefactItem => ShowArtefactRoll && ExplorationTables.Parse(ExplorationTables.Die, ArtefactRoll) is { } n ? new() { Item = ResolvedExplorationOutcome!.Artefacts[Math.Min(n, ResolvedExplorationOutcome.Artefacts.Count) - 1] } : null;

    /// <summary>
    /// The cheapest henchman type of the warband's archetype; null when the grant is absent or the
    /// archetype is not found.
    /// </summary>
    public WarriorArchetype? ResolvedFreeHenchman => ResolvedExplorationOutcome?.Henchman == true
        ? DataStore.WarbandArchetypes.ById(_warband.ArchetypeId)?.Warriors.Where(a => a.Category == WarriorArchetype.Henchmen).MinBy(a => a.Cost) : null;
    public IAsyncRelayCommand ShowFreeHenchmanDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowExplorationItemDetailCommand => ShowDetailCommand;

    public bool HasDistributedHeroExperienceGrant => ResolvedExplorationOutcome?.Experience is not null;
    public string? DistributedExperienceTotal { get; set => Explore(ref field, value); }
    public ICommand AutoRollDistributedExperienceCommand => field ??= new RelayCommand(() => DistributedExperienceTotal = Rolled(ResolvedExplorationOutcome!.Experience!));
    /// <summary>
    /// Built the first time it is read while the grant is present, and then kept for the life of
    /// the page.
    /// </summary>
    public List<WarriorOutcomeRow> DistributedExperienceEligibleHeroes => HasDistributedHeroExperienceGrant
        ? field ??= [.. WarriorRows.Where(r => r.Warrior.Kind == WarriorKind.Hero && r.Warrior.GainsExperience)] : [];
    private int? ExperiencePool => ResolvedExplorationOutcome?.Experience is { } experience ? ExplorationTables.Parse(experience, DistributedExperienceTotal) : null;
    /// <summary>
    /// Null while the pool is unparsed, so every comparison made with it is false.
    /// </summary>
    public int? DistributedExperienceRemaining => ExperiencePool - WarriorRows.Sum(r => r.DistributedExplorationExperience);
    public string? DistributedExperienceError { get; set; }

    [RelayCommand]
    private void DecrementDistributedExperience(WarriorOutcomeRow row) => row.DistributedExplorationExperience = Math.Max(0, row.DistributedExplorationExperience - 1);

    [RelayCommand]
    private void IncrementDistributedExperience(WarriorOutcomeRow row)
    {
        // Stops once the pool is used up; a null remainder also blocks, so nothing can be handed
        // out before the total is rolled.
        if (DistributedExperienceRemaining > 0)
            row.DistributedExplorationExperience++;
    }

    public bool HasOptionalEquippedHenchmanGrant => ResolvedExplorationOutcome?.EquippedHenchman == true;
    /// <summary>
    /// The first option is the localized none label; EquippedGroup then looks for a henchman group
    /// with the picked name. Built once.
    /// </summary>
    public List<string> EquippedHenchmanGroupOptions => field ??= [Strings.Get("EndOfGameNone"), .. WarriorRows.Where(r => r.Warrior.Kind == WarriorKind.Henchman).Select(r => r.Name)];
    /// <summary>The group a figure joins; the null its picker writes when taken down is ignored.</summary>
    public string? SelectedEquippedHenchmanGroupOption { get => _equippedGroup; set { if (value is not null) Explore(ref _equippedGroup, value); } }
    private WarriorOutcomeRow? EquippedGroup => HasOptionalEquippedHenchmanGrant ? WarriorRows.FirstOrDefault(r => r.Warrior.Kind == WarriorKind.Henchman && r.Name == _equippedGroup) : null;
    /// <summary>
    /// The sum of the item costs in the group's equipment list; 0 when no group is chosen.
    /// </summary>
    private int EquippedCost => EquippedGroup?.Warrior.Equipment.Sum(e => e.Item.Cost) ?? 0;
    public bool ShowEquippedHenchmanTreasury => EquippedGroup is not null;
    public string EquippedHenchmanTreasuryAfter => TreasuryLeft(_warband.Treasury + GoldFound - EquippedCost);
    /// <summary>
    /// Gold found on this result can help pay for the equipment; sales and rare items are not
    /// counted in this check.
    /// </summary>
    public string? EquippedHenchmanError => _warband.Treasury + GoldFound < EquippedCost ? Strings.Get("EndOfGameTreasuryBlockedMessage") : null;

    public bool HasFreeHiredSwordGrant => ResolvedExplorationOutcome?.HiredSwords > 0;
    public ObservableCollection<HiredSword> FreeHiredSwordChipItems { get; } = [];
    public ICommand ShowFreeHiredSwordDetailCommand => ShowDetailCommand;
    /// <summary>
    /// The list is observable, but a refresh is still needed to update the error and the rating.
    /// </summary>
    public ICommand RemoveFreeHiredSwordCommand => field ??= new RelayCommand<HiredSword>(sword => { FreeHiredSwordChipItems.Remove(sword!); RefreshExploration(); });
    public ICommand AddFreeHiredSwordCommand => field ??= new AsyncRelayCommand(async () =>
    {
        // A cancelled pick adds nothing but still refreshes.
        if (await Pick("EndOfGameHiredSwordRecruitPh", DataStore.HiredSwords) is { } sword)
            FreeHiredSwordChipItems.Add(sword);
        RefreshExploration();
    });
    /// <summary>
    /// More swords than granted is an error; with a null outcome the comparison is false.
    /// </summary>
    public string? FreeHiredSwordError => FreeHiredSwordChipItems.Count > ResolvedExplorationOutcome?.HiredSwords ? string.Format(Strings.Get("EndOfGameFreeHiredSwordsError"), ResolvedExplorationOutcome.HiredSwords) : null;

    public bool HasWeaponBlessingGrant => ResolvedExplorationOutcome?.Blessing == true;
    /// <summary>
    /// Every close combat, missile or blackpowder item of every row, labelled with the row's name;
    /// built once on first read.
    /// </summary>
    private List<(string Label, WarriorEquipment Weapon)> Weapons => field ??= [.. WarriorRows.SelectMany(r => r.Warrior.Equipment
        .Where(e => e.Item.Category is EquipmentCategory.CloseCombat or EquipmentCategory.Missile or EquipmentCategory.Blackpowder).Select(e => ($"{r.Name}: {e.Name}", e)))];
    public List<string> WeaponBlessingOptions => field ??= [.. Weapons.Select(w => w.Label)];
    /// <summary>The weapon blessed; the null its picker writes when taken down is ignored.</summary>
    public string? SelectedWeaponBlessingOption { get => _blessedWeapon; set { if (value is not null) Explore(ref _blessedWeapon, value); } }
    /// <summary>
    /// With no match, FirstOrDefault returns a default tuple whose Weapon is null.
    /// </summary>
    private WarriorEquipment? BlessedWeapon => HasWeaponBlessingGrant ? Weapons.FirstOrDefault(w => w.Label == _blessedWeapon).Weapon : null;
    public string? BlessedWeaponPreview => BlessedWeapon is { } weapon ? string.Format(Strings.Get("EndOfGameBlessedWeapon"), weapon.Name) : null;

    /// <summary>
    /// Everything that goes into the stash at Finish: the outcome's item repeated by its quantity,
    /// the artefact, the items of the independent checks, and the rare items bought.
    /// </summary>
    private IEnumerable<EquipmentItem> FoundItems =>
    [
        .. FindsMade && ResolvedExplorationOutcome?.Item is { } item ? Enumerable.Repeat(item, ItemQuantity ?? 0) : [],
        .. ResolvedArtefactItem is { } artefact ? [artefact.Item] : Array.Empty<EquipmentItem>(),
        .. IndependentOutcomeEntries.Select(e => e.Item).OfType<EquipmentItem>(),
        .. Bought.Select(e => e.SoughtItem!),
    ];

    // Wyrdstone sale, priced by the warband's size when the game ended
    private int FoundShards => BaselineShards + (FindsMade ? ResolvedExplorationOutcome?.Shards ?? 0 : 0);
    public string FoundThisGameWyrdstoneDisplay => string.Format(Strings.Get("EndOfGameShardsFoundThisGame"), FoundShards);
    public bool HasFoundThisGameWyrdstone => FoundShards > 0;
    public string ExistingWyrdstoneStockDisplay => string.Format(Strings.Get("EndOfGameShardsInStock"), _warband.WyrdstoneShards);
    public bool HasExistingWyrdstoneStock => _warband.WyrdstoneShards > 0;
    /// <summary>
    /// Shards in stock can be sold along with those found, and the number sold is capped by the
    /// chart's row count.
    /// </summary>
    public int MaxShardsToSell => Math.Min(FoundShards + _warband.WyrdstoneShards, ExplorationTables.SaleChart.Length);
    /// <summary>
    /// The getter clamps to the current maximum, so a smaller find made later shrinks the sale
    /// without rewriting the stored value.
    /// </summary>
    public int ShardsToSell { get => Math.Min(field, MaxShardsToSell); set => Explore(ref field, value); }
    /// <summary>
    /// Reads chart row ShardsToSell - 1 in the column for the warband's size, so selling 2 shards
    /// reads row index 1.
    /// </summary>
    private int SaleValue => ShardsToSell > 0 ? ExplorationTables.SaleChart[ShardsToSell - 1][ExplorationTables.SizeColumn(_warbandSize)] : 0;
    public string WyrdstoneSaleValueDisplay => string.Format(Strings.Get("EndOfGameWyrdstoneSaleValue"), ShardsToSell, SaleValue);
    public bool HasWyrdstoneSaleRecap => ShardsToSell > 0;
    /// <summary>
    /// Rows are numbered from 1; the row being sold carries its size column plus one as the
    /// highlight, and every other row carries 0.
    /// </summary>
    public List<WyrdstoneSaleTableRow> WyrdstoneSaleTableRows =>
        [.. ExplorationTables.SaleChart.Select((prices, i) => new WyrdstoneSaleTableRow(i + 1, prices, i + 1 == ShardsToSell ? ExplorationTables.SizeColumn(_warbandSize) + 1 : 0))];

    [RelayCommand]
    private void DecrementShardsToSell() => ShardsToSell = Math.Max(0, ShardsToSell - 1);

    [RelayCommand]
    private void IncrementShardsToSell() => ShardsToSell = Math.Min(MaxShardsToSell, ShardsToSell + 1);

    // Veterans: none looked for while the roll is empty
    public string? VeteranExperienceRoll { get; set => Explore(ref field, value); }
    /// <summary>
    /// Passing false means an empty roll is never an error; it stands for no veterans.
    /// </summary>
    public string? VeteranExperienceRollError => ExplorationEntry.Error(ExplorationTables.VeteranDice, VeteranExperienceRoll, false);
    public string AvailableVeteransRecapDisplay => ExplorationTables.Parse(ExplorationTables.VeteranDice, VeteranExperienceRoll) is { } experience
        ? string.Format(Strings.Get("EndOfGameVeteransDisplay"), experience) : Strings.Get("EndOfGameNone");

    [RelayCommand]
    private void AutoRollVeteranExperience() => VeteranExperienceRoll = Rolled(ExplorationTables.VeteranDice);

    // Rare items
    public List<RareItemSearchEntry> RareItemSearchEntries { get; private set; } = [];
    public List<RareItemSearchEntry> RareItemsWithResults { get; private set; } = [];
    /// <summary>
    /// Only entries marked as bought count toward the costs and the stash.
    /// </summary>
    private IEnumerable<RareItemSearchEntry> Bought => RareItemsWithResults.Where(e => e.IsBought);
    /// <summary>The gold the exploration steps bring (found, sold) less what they spend (a henchman's equipment, rare items).</summary>
    private int ExplorationGoldChange => GoldFound + SaleValue - EquippedCost - Bought.Sum(e => e.GoldCost);
    public string RareItemPurchaseRemainingTreasuryDisplay => TreasuryLeft(Baseline);
    public bool IsRareItemPurchaseBlocked => Baseline < 0;
    /// <summary>
    /// Adds stock and finds, then subtracts sales and rare item shard costs; a result below 0
    /// blocks the purchase step.
    /// </summary>
    private int ShardsLeft => _warband.WyrdstoneShards + FoundShards - ShardsToSell - Bought.Sum(e => e.ShardCost);
    public string RareItemPurchaseRemainingWyrdstoneShardsDisplay => string.Format(Strings.Get("EndOfGameShardsLeft"), ShardsLeft);
    public bool HasWyrdstoneCostEntries => RareItemsWithResults.Any(e => e.ShardCost > 0);
    public bool IsRareItemPurchaseWyrdstoneBlocked => ShardsLeft < 0;
    public List<string> RareItemsRecapLines => [.. Bought.Select(e => e.CostLabel)];
    public bool HasRareItemsRecap => Bought.Any();
}
