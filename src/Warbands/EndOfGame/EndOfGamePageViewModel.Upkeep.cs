/*
 * Handles the upkeep steps and the treasury those steps and the spending steps share. UpkeepStart
 * sorts the active warriors into dramatis persona, pair and hired sword entries, and builds the
 * recruit rows and top-ups. UpkeepSteps picks which steps show, UpkeepCanLeave validates them and
 * UpkeepRating adjusts the rating. Gold runs through a chain, Baseline, PairBaseline, HireBaseline
 * and Gold, each taking away one stage's spending, so each step shows the treasury as it stands
 * there. UpkeepFinish then applies everything to the warband in a fixed order.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// The upkeep steps: dramatis personae paid or let go; the pair's bribe and upkeep, and when the
/// treasury can't pay them, a seizure of stash items or a duel with the leader; hired swords paid or
/// let go and a new one hired; warriors dismissed, their kit back in the stash. The treasury runs on
/// through these steps and the spending ones (.Recruit.cs); Finish writes it all before the rows do.
/// </summary>
public partial class EndOfGamePageViewModel
{
    private WarbandArchetype? _archetype;
    /// <summary>
    /// This is set in UpkeepStart for a persona that has duel profiles. While it is null, the pair
    /// options and steps stay hidden.
    /// </summary>
    private Warrior? _pairWarrior;
    private DramatisPersona? _pair;

    /// <summary>The gold the exploration steps add to the treasury (wyrdstone sold, less rare items bought).</summary>
    partial void ExplorationGold(ref int gold);

    partial void UpkeepStart(Warband warband)
    {
        // This is null when the id is unknown; then no recruit rows are built and the roster has
        // no cap.
        _archetype = DataStore.WarbandArchetypes.ById(warband.ArchetypeId);
        foreach (var warrior in warband.Warriors.Where(w => w.Status == WarriorStatus.Active))
        {
            // Hired swords get an upkeep entry. Other kinds, and personae not in the data store,
            // are skipped. A persona with profiles becomes the pair, with retention preset to its
            // upkeep cost. Any other persona gets an entry unless it is hire-only.
            if (warrior.Kind == WarriorKind.HiredSword)
                HiredSwordUpkeepEntries.Add(new(WarriorRows.First(r => r.Warrior == warrior)));
            else if (warrior.Kind != WarriorKind.DramatisPersona || DataStore.DramatisPersonae.ById(warrior.ArchetypeId) is not { } persona)
                continue;
            else if (persona.Profiles.Count > 0)
                (_pairWarrior, _pair, PairRetentionAmount) = (warrior, persona, warrior.UpkeepCost.ToString());
            else if (persona.FeeKind != FeeKind.HireOnly)
                DramatisPersonaUpkeepEntries.Add(new(warrior));
        }
        // The null option leading the list means no hire. Swords are offered when they are
        // unrestricted or allow this archetype.
        AvailableHiredSwordRecruitOptions = [new(null), .. DataStore.HiredSwords.Where(h => h.RestrictedWarbands.Count == 0 || h.RestrictedWarbands.Any(a => a.Id == _archetype?.Id)).Select(h => new HiredSwordOption(h))];
        foreach (var row in (_archetype?.Warriors ?? []).Select(a => new WarriorRecruitRow(a)))
            (row.IsHero ? HeroRecruitRows : HenchmanRecruitRows).Add(row);
        _topUps = [.. WarriorRows.Where(r => r.Warrior.Kind == WarriorKind.Henchman).Select(r => new ExistingHenchmanTopUp(r))];
        // Changes to these entries, and to dismiss counts, trigger Refresh so the treasury and
        // roster follow them.
        foreach (var entry in DramatisPersonaUpkeepEntries.Concat<UpkeepEntry>(HiredSwordUpkeepEntries))
            entry.PropertyChanged += (_, _) => Refresh();
        foreach (var row in WarriorRows)
            row.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(WarriorOutcomeRow.DismissCount)) Refresh(); };
    }

    partial void UpkeepSteps(EndOfGameStepKind kind, ref IEnumerable<object?>? items)
    {
        // The hero detail step has one page per name slot. The other kinds show once when their
        // condition holds; otherwise items is left as it came.
        if (kind == EndOfGameStepKind.RecruitHeroDetail)
            items = [.. HeroRecruitRows.SelectMany(r => r.NameSlots)];
        else if (kind switch
        {
            EndOfGameStepKind.DramatisPersonae => DramatisPersonaUpkeepEntries.Count > 0,
            EndOfGameStepKind.PairEngagement => _pair is not null,
            EndOfGameStepKind.PairDuel => WantsDuel,
            EndOfGameStepKind.HiredSwords => HasHiredSwordUpkeep || HasHiredSwordsToRecruit,
            EndOfGameStepKind.DismissWarriors => DismissibleWarriorRows.Count > 0,
            EndOfGameStepKind.EquipmentReallocation => ReallocationCarriers.Any(c => c.Items.Count > 0),
            EndOfGameStepKind.EquipmentTrading => true,
            EndOfGameStepKind.RecruitHeroesCount => HeroRecruitRows.Count > 0,
            EndOfGameStepKind.RecruitHenchmenCount => HenchmanRecruitRows.Count > 0,
            EndOfGameStepKind.RecruitHenchmenEquipment or EndOfGameStepKind.RecruitHenchmenNames => RecruitedHenchmanRows.Count > 0,
            EndOfGameStepKind.RecruitVeteranTopUp => ExistingHenchmanTopUps.Count > 0,
            _ => false,
        })
            items = Once;
    }

    partial void UpkeepCanLeave(EndOfGameStepKind kind, object? item, ref bool canLeave)
    {
        var required = Strings.Get("WarbandsNamesRequired");
        // The &= keeps an earlier refusal. The non-short-circuit & in Aggregate validates every
        // entry, so each shows its own error. Error properties are set as a side effect of the
        // check.
        canLeave &= kind switch
        {
            EndOfGameStepKind.DramatisPersonae => DramatisPersonaUpkeepEntries.Aggregate(true, (ok, e) => e.Validate() & ok),
            EndOfGameStepKind.PairEngagement => PairValid(),
            EndOfGameStepKind.HiredSwords => HiredSwordUpkeepEntries.Aggregate(true, (ok, e) => e.Validate() & ok)
                & (NewHiredSwordNameError = SelectedNewHiredSword is not null && string.IsNullOrWhiteSpace(NewHiredSwordName) ? required : null) is null
                && NewHiredSwordAffordError is null,
            EndOfGameStepKind.RecruitHeroDetail => (RecruitHeroDetailError = string.IsNullOrWhiteSpace(((RecruitSlot)item!).Name) ? required : null) is null && !IsTreasuryBlocked,
            EndOfGameStepKind.RecruitHenchmenNames => (RecruitHenchmenNamesError = RecruitedHenchmanRows.SelectMany(r => r.HenchmanGroupDrafts).Any(g => string.IsNullOrWhiteSpace(g.Name)) ? required : null) is null,
            EndOfGameStepKind.EquipmentTrading or EndOfGameStepKind.RecruitHenchmenEquipment or EndOfGameStepKind.RecruitVeteranTopUp => !IsTreasuryBlocked,
            _ => true,
        };
    }

    /// <summary>
    /// Hires and new figures add rating; swords leaving and dismissed figures take it away. Each
    /// new figure adds RatingPerWarrior plus its archetype's starting experience.
    /// </summary>
    partial void UpkeepRating(ref int rating) =>
        rating += (SelectedNewHiredSword?.BaseRating ?? 0) - HiredSwordUpkeepEntries.Where(e => e.Leaves).Sum(e => DataStore.HiredSwords.ById(e.Warrior.ArchetypeId)?.BaseRating ?? 0)
            - WarriorRows.Sum(r => r.Dismissed * r.RatingPerFigure) + ExistingHenchmanTopUps.Sum(t => t.AddCount * t.Row.RatingPerFigure)
            + NewSlots.Sum(s => Figures(s) * (EndOfGameTables.RatingPerWarrior + s.Archetype.StartingExperience));

    /// <summary>Runs before the rows write their outcome, on the roster as the steps saw it.</summary>
    partial void UpkeepFinish(Warband warband)
    {
        // Gold less Baseline is the net change these steps make, so income already in Baseline is
        // not added again here. The seized items and top-ups are materialised before the roster
        // and stash are edited.
        var (gold, seized, topUps) = (Gold - Baseline, SeizedEquipmentItems, ExistingHenchmanTopUps.Where(t => t.HasAddCount).ToList());
        // Each section becomes "Heading: a, b". Sections with no lines are dropped, and a null
        // pair recap is filtered by OfType. Trailing periods are trimmed so the ". " joins don't
        // double them.
        var history = string.Join(". ", new (string Key, IEnumerable<string?> Lines)[]
        {
            ("EndOfGameRecapDramatisPersonaeHeading", DramatisPersonaeRecapLines), ("EndOfGameRecapPairHeading", [PairEngagementRecapDisplay]),
            ("EndOfGameRecapHiredSwordsHeading", HiredSwordsRecapLines), ("EndOfGameRecapDismissedHeading", DismissedWarriorsRecapLines),
            ("EndOfGameRecapEquipmentTradingHeading", [.. EquipmentTradingPurchasedRecapLines, .. EquipmentTradingSoldRecapLines]),
            ("EndOfGameRecapRecruitmentHeading", [.. RecruitedHeroesRecapLines, .. RecruitedHenchmenRecapLines, .. VeteranTopUpsRecapLines]),
        }.Select(s => (s.Key, Lines: s.Lines.OfType<string>().ToList())).Where(s => s.Lines.Count > 0).Select(s => $"{Strings.Get(s.Key)}: {string.Join(", ", s.Lines).TrimEnd('.')}"));
        var leaving = DramatisPersonaUpkeepEntries.Concat<UpkeepEntry>(HiredSwordUpkeepEntries).Where(e => e.Leaves).Select(e => e.Warrior).ToList();
        if (PairLeaves)
            leaving.Add(_pairWarrior!);
        // Seized items leave the stash first, one copy per line, by id.
        foreach (var line in seized)
            Take(warband, null, line.Item.Id);
        // Each dismissed figure returns one copy of its kept kit. A row dismissed in full leaves
        // the roster; otherwise its count drops.
        foreach (var row in WarriorRows.Where(r => r.Dismissed > 0))
        {
            foreach (var kit in Enumerable.Repeat(row.KeptKit, row.Dismissed).SelectMany(e => e).ToList())
                AddToStash(warband, kit.Item);
            if (row.Dismissed == row.Figures)
                leaving.Add(row.Warrior);
            else
                row.Warrior.Count -= row.Dismissed;
        }
        // Warriors are removed by reference.
        warband.Warriors.RemoveAll(leaving.Contains);
        // Only the moves the reallocation step still shows: those between warriors who stay, or the stash.
        var carriers = ReallocationCarriers.Select(c => c.Warrior).ToHashSet();
        // When Take finds nothing, nothing is put.
        foreach (var (id, from, to) in _moves.Where(m => carriers.Contains(m.From) && carriers.Contains(m.To)))
            if (Take(warband, from, id) is { } item)
                Put(warband, to, item);
        // Sales come after the moves, matching the order SaleStash used to clamp them.
        foreach (var sale in PendingSales)
            for (var i = 0; i < sale.Count; i++)
                Take(warband, null, sale.Item.Id);
        // Purchases are added after the sales, so sales draw only on the stash that was there.
        foreach (var pick in PurchasedReserveItems)
            AddToStash(warband, pick.Item);
        // UpkeepCanLeave refused an empty name while a hire is chosen.
        if (SelectedNewHiredSword is { } sword)
            warband.Warriors.Add(WarbandEditDialogViewModel.Hire(new(sword) { Name = NewHiredSwordName! }));
        foreach (var slot in NewSlots)
            warband.Warriors.Add(slot.Apply(WarbandEditDialogViewModel.Recruit(slot)));
        foreach (var topUp in topUps)
        {
            topUp.Row.Warrior.Count += topUp.AddCount;
            // The stash items the top-up price counted on are taken by id.
            topUp.Breakdown.StashUsed.ForEach(i => Take(warband, null, i.Id));
        }
        warband.Treasury += gold;
        if (history.Length > 0)
            warband.History.Add(new() { Text = history });
    }

    /// <summary>Takes an item by id from a warrior, or from the stash (Warrior null); null when it is not there.</summary>
    private static EquipmentItem? Take(Warband warband, Warrior? from, string id)
    {
        // The first kit with that id is returned.
        if (from is not null)
            return from.Equipment.Find(e => e.Item.Id == id) is { } kit && from.Equipment.Remove(kit) ? kit.Item : null;
        if (warband.Inventory.Find(l => l.Item.Id == id) is not { } line)
            return null;
        // A stash line is removed when its quantity reaches zero.
        if (--line.Quantity == 0)
            warband.Inventory.Remove(line);
        return line.Item;
    }

    private static void Put(Warband warband, Warrior? to, EquipmentItem item)
    {
        if (to is null)
            AddToStash(warband, item);
        else
            to.Equipment.Add(new() { Item = item });
    }

    /// <summary>What a step shows may follow any change in these steps: the computed values refresh.</summary>
    private void Refresh()
    {
        // SaleStash also re-reads ReallocationCarriers, which updates the cached carriers and
        // clamps sale counts. The top-ups are then priced on what is left.
        var stash = SaleStash;
        foreach (var topUp in _topUps)
            topUp.Price(stash);
        foreach (var name in (string[])[nameof(RecruitmentTreasuryDisplay), nameof(IsTreasuryBlocked), nameof(RecruitmentRosterCountDisplay), nameof(PurchasedReserveItemsCost),
            nameof(PendingSalesTotal), nameof(EquipmentTradingNetTotal), nameof(RecoveredDismissedEquipmentChips), nameof(ReallocationCarriers), nameof(SelectedNewHiredSword),
            nameof(NewHiredSwordAffordError), nameof(IsPairCorruptionUnaffordable), nameof(IsPairRetentionUnaffordable), nameof(WantsEquipmentSeizure), nameof(WantsDuel),
            nameof(SeizedEquipmentItems), nameof(SeizedEquipmentTotalDisplay), nameof(PairCorruptionError), nameof(PairRetentionError)])
            OnPropertyChanged(name);
    }

    // The treasury: at the start of these steps, before the pair, before the hire, and after all spending.
    private int Baseline
    {
        get
        {
            // Number is applied to the scenario gold text.
            var gold = _warband.Treasury + Number(ScenarioGoldText) + WarriorRows.Sum(r => r.InjuryGold);
            // If the partial method has no implementation, the language drops the call and gold is
            // unchanged.
            ExplorationGold(ref gold);
            return gold;
        }
    }

    private int PairBaseline => Baseline - DramatisPersonaUpkeepEntries.Sum(e => e.Paid);
    /// <summary>
    /// For example, a Baseline of 100 less 20 persona upkeep gives a PairBaseline of 80. Less 30
    /// pair gold and 15 sword upkeep gives a HireBaseline of 35.
    /// </summary>
    private int HireBaseline => PairBaseline - PairGold - HiredSwordUpkeepEntries.Sum(e => e.Paid);
    /// <summary>
    /// Continuing the example, a hire of 25, a net trade of +5 and recruits of 10 leave a Gold of
    /// 5.
    /// </summary>
    private int Gold => HireBaseline - (SelectedNewHiredSword?.HireCost ?? 0) + EquipmentTradingNetTotal - RecruitCost - ExistingHenchmanTopUps.Sum(t => t.Breakdown.Total);
    public string RecruitmentTreasuryDisplay => string.Format(Strings.Get("WarbandsTreasuryLeft"), Gold);
    /// <summary>
    /// A negative Gold blocks leaving the spending steps and the hero detail step.
    /// </summary>
    public bool IsTreasuryBlocked => Gold < 0;

    // Dramatis personae
    public List<DramatisPersonaUpkeepEntry> DramatisPersonaUpkeepEntries { get; } = [];
    public List<string> DramatisPersonaeRecapLines => [.. DramatisPersonaUpkeepEntries.Select(e => e.RecapLine)];
    public bool HasDramatisPersonaeRecap => DramatisPersonaeRecapLines.Count > 0;

    // The pair: a bribe and its upkeep; unpaid, stash items are seized or the leader duels them
    [ObservableProperty] public partial bool WantsToRecordPairCorruption { get; set; }
    [ObservableProperty] public partial string? PairCorruptionAmount { get; set; }
    [ObservableProperty] public partial string? PairRetentionAmount { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsDuelLost))] public partial bool WonDuel { get; set; }
    partial void OnWantsToRecordPairCorruptionChanged(bool value) => Refresh();
    partial void OnPairCorruptionAmountChanged(string? value) => Refresh();
    partial void OnPairRetentionAmountChanged(string? value) => Refresh();

    public bool ShowPairCorruptionOption => _pair is not null;
    public bool ShowPairRetentionOption => _pair is { FeeKind: not FeeKind.HireOnly };
    public string PairCorruptionLabel => string.Format(Strings.Get("EndOfGamePairCorruptionLabel"), _pair?.Name);
    public string PairRetentionLabel => string.Format(Strings.Get("EndOfGamePairRetentionLabel"), _pair?.Name, _pairWarrior?.UpkeepCost);
    public string DramatisPersonaeBaselineTreasuryDisplay => string.Format(Strings.Get("WarbandsTreasuryLeft"), PairBaseline);
    /// <summary>
    /// Empty, non-numeric and negative text all give null.
    /// </summary>
    private static int? Amount(string? text) => int.TryParse(text, out var n) && n >= 0 ? n : null;
    /// <summary>
    /// An option that is off owes 0. An option that is on but invalid gives null, which counts as 0
    /// in PairOwed.
    /// </summary>
    private int? Corruption => WantsToRecordPairCorruption ? Amount(PairCorruptionAmount) : 0;
    private int? Retention => ShowPairRetentionOption ? Amount(PairRetentionAmount) : 0;
    private int PairOwed => (Corruption ?? 0) + (Retention ?? 0);
    /// <summary>
    /// A negative PairBaseline counts as 0. For example, 50 owed against a baseline of 30 gives a
    /// shortfall of 20.
    /// </summary>
    private int PairShortfall => PairOwed - Math.Max(PairBaseline, 0);
    private bool IsPairUnpaid => _pair is not null && PairShortfall > 0;
    /// <summary>
    /// A null Corruption compares false.
    /// </summary>
    public bool IsPairCorruptionUnaffordable => WantsToRecordPairCorruption && Corruption > Math.Max(PairBaseline, 0);
    /// <summary>
    /// When the pair is short but the bribe alone fits, the retention is what can't be paid.
    /// </summary>
    public bool IsPairRetentionUnaffordable => IsPairUnpaid && !IsPairCorruptionUnaffordable;
    public List<string> PairUnpaidOptions { get; } = [Strings.Get("EndOfGamePairSeizure"), Strings.Get("EndOfGamePairDuelHeading")];
    /// <summary>Seizure or duel; the null its picker writes when its step view is taken down is ignored.</summary>
    public string? SelectedPairUnpaidOption { get; set { if (value is not null && SetProperty(ref field, value)) Refresh(); } }
    /// <summary>
    /// The selection is matched by string against the option list.
    /// </summary>
    public bool WantsEquipmentSeizure => IsPairUnpaid && SelectedPairUnpaidOption == PairUnpaidOptions[0];
    public bool WantsDuel => IsPairUnpaid && SelectedPairUnpaidOption == PairUnpaidOptions[1];
    /// <summary>
    /// This is set on the first Next attempt in the pair step and never cleared, so empty amounts
    /// keep their error after that.
    /// </summary>
    private bool _pairChecked;

    private bool PairValid()
    {
        // Refresh runs before reading the errors so they show straight away.
        _pairChecked = true;
        Refresh();
        return (!WantsToRecordPairCorruption || PairCorruptionError is null) && (!ShowPairRetentionOption || PairRetentionError is null);
    }

    /// <summary>An amount's error shows once one is typed, and for an empty one once Next was tried.</summary>
    private string? PairError(int? amount, string? text, bool unaffordable) =>
        amount is null ? (_pairChecked || !string.IsNullOrEmpty(text) ? Strings.Get("EndOfGameNumberError") : null)
        : unaffordable && SelectedPairUnpaidOption is null ? Strings.Get("EndOfGameChoiceError") : null;
    /// <summary>
    /// A missing or invalid amount gives the number error. A valid but unaffordable amount with no
    /// seizure or duel chosen gives the choice error.
    /// </summary>
    public string? PairCorruptionError => PairError(Corruption, PairCorruptionAmount, IsPairCorruptionUnaffordable);
    public string? PairRetentionError => PairError(Retention, PairRetentionAmount, IsPairRetentionUnaffordable);
    /// <summary>Gold paid to the pair: what is owed, or all there is when stash items make up the rest; none for a duel.</summary>
    private int PairGold => !IsPairUnpaid ? PairOwed : WantsEquipmentSeizure ? Math.Max(PairBaseline, 0) : 0;
    /// <summary>
    /// Only a lost duel sends the pair away.
    /// </summary>
    private bool PairLeaves => WantsDuel && !WonDuel;

    /// <summary>The stash's items, dearest first, until they cover what the treasury can't pay.</summary>
    public List<ReserveLine> SeizedEquipmentItems
    {
        get
        {
            var seized = new List<ReserveLine>();
            // Items go in dearest first until their total reaches the shortfall, so the last one
            // can overshoot. For example, with a shortfall of 20 and items 15, 10 and 5, it takes
            // 15 and 10. With no seizure chosen the list is empty, and a small stash may fall
            // short.
            foreach (var item in _warband.Inventory.SelectMany(l => Enumerable.Repeat(l.Item, l.Quantity)).OrderByDescending(i => i.Cost))
                if (WantsEquipmentSeizure && seized.Sum(l => l.Item.Cost) < PairShortfall)
                    seized.Add(new(item));
            return seized;
        }
    }

    public string SeizedEquipmentTotalDisplay => string.Format(Strings.Get("EndOfGamePairSeizedTotal"), SeizedEquipmentItems.Sum(l => l.Item.Cost), PairShortfall);

    /// <summary>
    /// After a duel only its result shows. Otherwise the gold paid shows, followed by the names of
    /// any seized items.
    /// </summary>
    public string? PairEngagementRecapDisplay => _pair is null ? null
        : WantsDuel ? $"{_pair.Name}: {Strings.Get(WonDuel ? "EndOfGamePairDuelWonLabel" : "EndOfGamePairDuelLostNote")}"
        : string.Join(", ", [string.Format(Strings.Get("EndOfGameUpkeepPaid"), _pair.Name, PairGold), .. SeizedEquipmentItems.Select(l => l.Name)]);

    /// <summary>
    /// This falls back to the first hero when no row is the leader.
    /// </summary>
    public WarriorOutcomeRow? DuelLeaderRow => WarriorRows.FirstOrDefault(r => r.IsLeader) ?? WarriorRows.FirstOrDefault(r => r.IsHero);
    public List<DuelOpponentDisplay> DuelOpponents => [.. (_pair?.Profiles ?? []).Select(p => new DuelOpponentDisplay(p))];
    public bool IsDuelLost => !WonDuel;
    public IAsyncRelayCommand ShowDuelEquipmentDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowDuelSkillDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowDuelSpecialRuleDetailCommand => ShowDetailCommand;

    // Hired swords
    public List<HiredSwordUpkeepEntry> HiredSwordUpkeepEntries { get; } = [];
    public bool HasHiredSwordUpkeep => HiredSwordUpkeepEntries.Count > 0;
    public List<HiredSwordOption> AvailableHiredSwordRecruitOptions { get; private set; } = [];
    /// <summary>
    /// There has to be more than the null "no hire" option.
    /// </summary>
    public bool HasHiredSwordsToRecruit => AvailableHiredSwordRecruitOptions.Count > 1;
    /// <summary>The hire chosen; the null its picker writes when its step view is taken down is ignored.</summary>
    public HiredSwordOption? SelectedNewHiredSwordOption { get; set { if (value is not null && SetProperty(ref field, value)) Refresh(); } }
    public HiredSword? SelectedNewHiredSword => SelectedNewHiredSwordOption?.HiredSword;
    [ObservableProperty] public partial string? NewHiredSwordName { get; set; }
    [ObservableProperty] public partial string? NewHiredSwordNameError { get; set; }
    /// <summary>
    /// Editing the name clears its error until the next check.
    /// </summary>
    partial void OnNewHiredSwordNameChanged(string? value) => NewHiredSwordNameError = null;
    /// <summary>
    /// This is checked against HireBaseline. With no hire chosen the comparison is false and there
    /// is no error.
    /// </summary>
    public string? NewHiredSwordAffordError => SelectedNewHiredSword?.HireCost > HireBaseline ? Strings.Get("EndOfGameTreasuryBlockedMessage") : null;

    public List<string> HiredSwordsRecapLines =>
    [
        .. HiredSwordUpkeepEntries.Where(e => e.HasChoice).Select(e => e.RecapLine),
        .. SelectedNewHiredSword is { } h ? [string.Format(Strings.Get("EndOfGameHiredLine"), NewHiredSwordName, h.Name, h.HireCost)] : Array.Empty<string>(),
    ];
    public bool HasHiredSwordsRecap => HiredSwordsRecapLines.Count > 0;

    // Dismissals: a hero's box, a henchman group's figures; their kit goes to the stash
    public List<WarriorOutcomeRow> DismissibleWarriorRows => [.. WarriorRows.Where(r => r.Warrior.Kind is WarriorKind.Hero or WarriorKind.Henchman && r.Figures > 0)];

    [RelayCommand]
    private void IncrementDismiss(WarriorOutcomeRow row) => row.DismissCount = Math.Min(row.Figures, row.DismissCount + 1);

    [RelayCommand]
    private void DecrementDismiss(WarriorOutcomeRow row) => row.DismissCount = Math.Max(0, row.DismissCount - 1);

    /// <summary>
    /// The kept kit is repeated once per dismissed figure.
    /// </summary>
    public List<WarriorEquipment> RecoveredDismissedEquipmentChips => [.. WarriorRows.SelectMany(r => Enumerable.Repeat(r.KeptKit, r.Dismissed).SelectMany(e => e))];
    public IAsyncRelayCommand ShowDismissedEquipmentDetailCommand => ShowDetailCommand;
    /// <summary>
    /// A henchman row also shows how many of its figures were dismissed.
    /// </summary>
    public List<string> DismissedWarriorsRecapLines => [.. WarriorRows.Where(r => r.Dismissed > 0).Select(r => r.IsHero ? r.Name : $"{r.Name} ×{r.Dismissed}")];
    public bool HasDismissedWarriorsRecap => DismissedWarriorsRecapLines.Count > 0;
}
