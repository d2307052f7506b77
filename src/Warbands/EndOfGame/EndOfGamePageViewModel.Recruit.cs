/*
 * Works out the spending steps at the end of a game, recomputing every value from the view model's
 * state each time it is read. Equipment moves are kept as records of item id, source and target.
 * They are replayed over a fresh set of carriers on each read. Purchases, sales, recruit rows and
 * top-ups are held in their own collections. Every command ends with Refresh, which re-prices
 * top-ups against SaleStash and raises change notifications so the treasury, roster count and
 * recaps follow. Nothing here edits the warband: UpkeepFinish applies the moves, sales, purchases,
 * recruits and top-ups, in that order.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.EquipmentItems;
using MordheimLedgerApp.Features.Library.WeaponItems.Library;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// The spending steps: equipment moved between the heroes and the stash, items bought into the
/// stash and stash items sold, new heroes (each named and equipped) and henchman groups, and new
/// figures for the groups there are.
/// </summary>
public partial class EndOfGamePageViewModel
{
    /// <summary>
    /// Moves are kept in the order made, with a null warrior standing for the stash. They are
    /// replayed on every read of ReallocationCarriers. A move whose source no longer holds the
    /// item, or whose target is gone, is skipped but stays in the list.
    /// </summary>
    private readonly List<(string Id, Warrior? From, Warrior? To)> _moves = [];
    /// <summary>
    /// This is the last list ReallocationCarriers built. MoveReallocationItem finds picks in it by
    /// reference, so it has to be read, as the bound view does, before a move runs.
    /// </summary>
    private List<ReallocationCarrier> _carriers = [];
    /// <summary>
    /// There is one top-up for each henchman row, set in UpkeepStart. ExistingHenchmanTopUps hides
    /// the ones whose group is fully dismissed.
    /// </summary>
    private List<ExistingHenchmanTopUp> _topUps = [];

    // Moving equipment: the heroes who stay and can use it, and the stash (with the kit of the dismissed, less what the pair seized)
    public List<ReallocationCarrier> ReallocationCarriers
    {
        get
        {
            // The stash is flattened to one entry per copy, with the dismissed warriors' kit
            // appended. For example, a sword line of quantity 2 plus one recovered shield gives
            // [sword, sword, shield].
            var stash = _warband.Inventory.SelectMany(l => Enumerable.Repeat(l.Item, l.Quantity)).Concat(RecoveredDismissedEquipmentChips.Select(e => e.Item)).ToList();
            // List.Remove drops only the first equal entry, so each seized line takes away one
            // copy.
            SeizedEquipmentItems.ForEach(l => stash.Remove(l.Item));
            // Only heroes who can use equipment and keep at least one figure carry items. The
            // stash carrier is appended last, so [^1] elsewhere is always the stash.
            var carriers = WarriorRows.Where(r => r.Warrior.Kind == WarriorKind.Hero && r.Warrior.CanUseEquipment && r.Figures > r.Dismissed)
                .Select(r => new ReallocationCarrier(r.Name, r.Warrior, [.. r.KeptKit.Select(e => new EquipmentPick(e.Item))]))
                .Append(new(Strings.Get("WarbandInventory"), null, [.. stash.Select(i => new EquipmentPick(i))])).ToList();
            // Carriers are matched by Warrior reference, and the stash matches null. Moves apply
            // in order, so a later move can pass the same item on again.
            foreach (var (id, from, to) in _moves)
                if (carriers.Find(c => c.Warrior == from)?.Items is { } source && source.Find(p => p.Item.Id == id) is { } pick && carriers.Find(c => c.Warrior == to) is { } target)
                {
                    source.Remove(pick);
                    target.Items.Add(pick);
                }
            return _carriers = carriers;
        }
    }

    public IAsyncRelayCommand ShowReallocationItemDetailCommand => ShowDetailCommand;

    [RelayCommand]
    private async Task MoveReallocationItem(EquipmentPick pick)
    {
        // First throws when the pick is not in the cached carriers.
        var from = _carriers.First(c => c.Items.Contains(pick));
        var targets = _carriers.Where(c => c != from).ToList();
        // The options follow the order of targets, so the chosen index maps straight into targets.
        // A negative index means the sheet was cancelled.
        var chosen = await new ActionSheetDialog(new($"{pick.Name}: {Strings.Get("InventoryEquipTitle")}", Strings.Get("LibCancel"), [.. targets.Select(c => new ActionSheetOption(c.Name))])).ShowAsync();
        if (chosen < 0)
            return;
        // The move is stored by item id rather than by pick, because picks are rebuilt on every
        // read.
        _moves.Add((pick.Item.Id, from.Warrior, targets[chosen].Warrior));
        Refresh();
    }

    // Trading: items bought into the stash, stash items sold
    public ObservableCollection<EquipmentPick> PurchasedReserveItems { get; } = [];
    public ObservableCollection<SellableEquipmentCandidate> PendingSales { get; } = [];
    public int PurchasedReserveItemsCost => PurchasedReserveItems.Sum(p => p.Item.Cost);
    public int PendingSalesTotal => PendingSales.Sum(s => s.Total);
    /// <summary>
    /// This is positive when sales bring in more than purchases cost, and it adds to Gold. For
    /// example, sales of 20 and purchases of 15 give 5.
    /// </summary>
    public int EquipmentTradingNetTotal => PendingSalesTotal - PurchasedReserveItemsCost;
    public IAsyncRelayCommand ShowReserveEquipmentDetailCommand => ShowDetailCommand;

    [RelayCommand]
    private async Task AddReserveEquipment()
    {
        // The budget is the Gold left at this moment, after every earlier purchase, hire and
        // recruit.
        var buying = new EquipmentItemViewModel { IsSelectorMode = true, ShowQuantityStepper = true, Budget = Gold };
        await buying.InitializeAsync();
        // Each picked item becomes its own pick. The stash only receives it in UpkeepFinish.
        foreach (var item in await LibraryEntries.PickAsync(new WeaponItemLibraryPage { BindingContext = buying }, buying.Selection))
            PurchasedReserveItems.Add(new(item));
        Refresh();
    }

    [RelayCommand]
    private void RemoveReserveEquipment(EquipmentPick pick)
    {
        PurchasedReserveItems.Remove(pick);
        Refresh();
    }

    /// <summary>The stash's items, by kind, to sell in the selector page (the counts chosen so far preset); confirmed, they are the sales.</summary>
    [RelayCommand]
    private async Task AddSaleEquipment()
    {
        // The stash, after the moves, is grouped by item id: three swords become one line of
        // quantity 3. Only sellable kinds are offered, each preset to the count of an existing
        // sale of that id, or 0.
        var selector = new SellEquipmentSelectorViewModel(
        [
            .. from item in ReallocationCarriers[^1].Items.Select(p => p.Item)
               group item by item.Id into kind
               let line = new WarbandEquipment { Item = kind.First(), Quantity = kind.Count() }
               where line.IsSellable
               select new SellableEquipmentCandidate(line) { Count = PendingSales.FirstOrDefault(s => s.Item.Id == kind.Key)?.Count ?? 0 },
        ]);
        await Shell.Current.Navigation.PushAsync(new SellEquipmentSelectorPage(selector));
        // A null selection leaves the earlier sales as they were.
        if (await selector.Selection is not { } sales)
            return;
        // A confirmed selection replaces all the pending sales.
        PendingSales.Clear();
        sales.ForEach(PendingSales.Add);
        Refresh();
    }

    [RelayCommand]
    private void RemoveSaleEquipment(SellableEquipmentCandidate sale)
    {
        PendingSales.Remove(sale);
        Refresh();
    }

    /// <summary>The stash after the moves, less the items sold: what top-ups may use.</summary>
    private List<EquipmentItem> SaleStash
    {
        get
        {
            var stash = ReallocationCarriers[^1].Items.Select(p => p.Item).ToList();
            // The clamp below is written back to the sale. Reading this property, as Refresh does,
            // can therefore lower a sale's count for good.
            foreach (var sale in PendingSales)
            {
                // A sale keeps to what the stash still holds once dismissals or moves change it.
                sale.Count = Math.Min(sale.Count, stash.Count(s => s.Id == sale.Item.Id));
                // One copy is removed per unit sold. For example, a stash of 3 swords and a sale
                // of 2 leaves 1 sword.
                for (var i = 0; i < sale.Count; i++)
                    stash.Remove(stash.First(s => s.Id == sale.Item.Id));
            }
            return stash;
        }
    }

    public List<string> EquipmentTradingPurchasedRecapLines => [.. PurchasedReserveItems.Select(p => $"+ {p.Name} ({LibraryChoices.Gold(p.Item.Cost)})")];
    /// <summary>
    /// Only sales marked selected appear, while purchases always do.
    /// </summary>
    public List<string> EquipmentTradingSoldRecapLines => [.. PendingSales.Where(s => s.IsSelected).Select(s => $"− {s.SoldLabel}")];
    public bool HasEquipmentTradingRecap => PurchasedReserveItems.Count + EquipmentTradingSoldRecapLines.Count > 0;

    // Recruitment: new heroes, new henchman groups, new figures for the groups there are
    public List<WarriorRecruitRow> HeroRecruitRows { get; } = [];
    public List<WarriorRecruitRow> HenchmanRecruitRows { get; } = [];
    /// <summary>
    /// Only rows with at least one figure drive the henchman equipment and names steps.
    /// </summary>
    public List<WarriorRecruitRow> RecruitedHenchmanRows => [.. HenchmanRecruitRows.Where(r => r.Count > 0)];
    private IEnumerable<RecruitSlot> NewSlots => HeroRecruitRows.Concat(HenchmanRecruitRows).SelectMany(r => r.Slots);
    /// <summary>
    /// A henchman group draft counts as its Count figures, and any other slot as one.
    /// </summary>
    private static int Figures(RecruitSlot slot) => slot is HenchmanGroupDraft group ? group.Count : 1;
    /// <summary>
    /// For example, a group of 3 at 25 and one hero at 60 cost 3×25 + 60 = 135.
    /// </summary>
    private int RecruitCost => NewSlots.Sum(s => Figures(s) * s.Cost);
    /// <summary>
    /// A group fully dismissed drops out here, so its added figures no longer count toward cost,
    /// roster or rating.
    /// </summary>
    public List<ExistingHenchmanTopUp> ExistingHenchmanTopUps => [.. _topUps.Where(t => t.Row.Figures > t.Row.Dismissed)];

    /// <summary>
    /// This is the figures still standing per row, never below zero per row, less the hired swords
    /// leaving, plus the new hire, the new figures and the top-ups. For example, 8 standing, 1
    /// sword leaving, 1 hire, a group of 2 and 1 top-up give 8 − 1 + 1 + 2 + 1 = 11.
    /// </summary>
    private int RosterCount => WarriorRows.Sum(r => Math.Max(r.Figures - r.Dismissed, 0)) - HiredSwordUpkeepEntries.Count(e => e.Leaves)
        + (SelectedNewHiredSword is null ? 0 : 1) + NewSlots.Sum(Figures) + ExistingHenchmanTopUps.Sum(t => t.AddCount);
    public string RecruitmentRosterCountDisplay => string.Format(Strings.Get("WarbandsRosterCount"), RosterCount, _archetype?.MaxWarriors);
    public string RecruitHenchmenExistingHintDisplay => string.Format(Strings.Get("EndOfGameTopUpHint"), EndOfGameTables.TopUpSurchargePerExperience);

    /// <summary>A figure more of this type fits the roster and the type's limit (with the new figures of the type: new ones and top-ups).</summary>
    private bool CanRecruit(string archetypeId, int max) =>
        (_archetype is not { MaxWarriors: > 0 } || RosterCount < _archetype.MaxWarriors)
        && (max <= 0 || WarriorRows.Where(r => r.Warrior.ArchetypeId == archetypeId).Sum(r => r.Figures - r.Dismissed)
            + NewSlots.Where(s => s.Archetype.Id == archetypeId).Sum(Figures) + ExistingHenchmanTopUps.Where(t => t.Row.Warrior.ArchetypeId == archetypeId).Sum(t => t.AddCount) < max);

    private void Recount(WarriorRecruitRow row)
    {
        // Count is always derived from the slots. The commands never set it directly.
        row.Count = row.Slots.Sum(Figures);
        Refresh();
    }

    [RelayCommand]
    private void IncrementRecruit(WarriorRecruitRow row)
    {
        // CanRecruit applies the roster cap only when MaxWarriors is above 0, and the type limit
        // only when max is above 0. The type limit counts standing figures, new slots and top-ups
        // of that archetype. When the check fails, Count is still recounted.
        if (CanRecruit(row.Archetype.Id, row.Archetype.MaxCount))
            row.NameSlots.Add(new RecruitHeroSlot(row.Archetype));
        Recount(row);
    }

    [RelayCommand]
    private void DecrementRecruit(WarriorRecruitRow row)
    {
        // At zero slots this does nothing except recount.
        if (row.NameSlots.Count > 0)
            row.NameSlots.RemoveAt(row.NameSlots.Count - 1);
        Recount(row);
    }

    [RelayCommand]
    private void IncrementHenchmanGroup(WarriorRecruitRow row)
    {
        if (!CanRecruit(row.Archetype.Id, row.Archetype.MaxCount))
            return;
        // Figures are added to the last draft. A new draft, named after the archetype, is made
        // only when the row has none.
        if (row.HenchmanGroupDrafts.LastOrDefault() is { } group)
            group.Count++;
        else
            row.HenchmanGroupDrafts.Add(new(row.Archetype) { Name = row.Archetype.Name });
        Recount(row);
    }

    [RelayCommand]
    private void DecrementHenchmanGroup(WarriorRecruitRow row)
    {
        // The figure is taken from the last draft, which is removed once it reaches zero. After a
        // split, the newest group empties first.
        if (row.HenchmanGroupDrafts.LastOrDefault() is { } group && --group.Count == 0)
            row.HenchmanGroupDrafts.Remove(group);
        Recount(row);
    }

    [RelayCommand]
    private Task ShowWarriorDetail(WarriorRecruitRow row) => LibraryDetails.ShowAsync(row.Archetype);

    /// <summary>Half of the group's figures form a new group with a copy of its kit.</summary>
    [RelayCommand]
    private void SplitHenchmanGroupDraft(HenchmanGroupDraft group)
    {
        // First throws if no row holds the group.
        var groups = HenchmanRecruitRows.First(r => r.HenchmanGroupDrafts.Contains(group)).HenchmanGroupDrafts;
        // The new group's kit is built by applying the draft to a blank Warrior and passing that
        // through DataStore.Copy. Integer halving gives, for 5 figures, a new group of 2 while the
        // original keeps 3.
        var split = new HenchmanGroupDraft(group.Archetype, DataStore.Copy(group.Apply(new Warrior()))) { Count = group.Count / 2 };
        group.Count -= split.Count;
        // The split is inserted right after the original, so it becomes the last draft when the
        // original was last.
        groups.Insert(groups.IndexOf(group) + 1, split);
    }

    /// <summary>
    /// The RecruitHeroDetail step's items are the hero name slots, so on that step the current item
    /// is one of them.
    /// </summary>
    public RecruitHeroSlot? CurrentRecruitHeroSlot => Current.Item as RecruitHeroSlot;
    /// <summary>
    /// The position is counted among all hero name slots, starting at 1. For example, the second of
    /// three shows "2/3".
    /// </summary>
    public string RecruitHeroProgressLabel => $"{HeroRecruitRows.SelectMany(r => r.NameSlots).ToList().IndexOf(CurrentRecruitHeroSlot!) + 1}/{HeroRecruitRows.Sum(r => r.Count)}";
    [ObservableProperty] public partial string? RecruitHeroDetailError { get; set; }
    [ObservableProperty] public partial string? RecruitHenchmenNamesError { get; set; }

    [RelayCommand(CanExecute = nameof(CanAddRecruitEquipment))]
    private async Task AddRecruitEquipment(RecruitSlot slot)
    {
        // The archetype's own equipment list is used when it has one, and otherwise all equipment.
        // The picked item is stored through DataStore.Copy.
        if (await Pick("TabEquipment", slot.Archetype.EquipmentList?.Items ?? DataStore.EquipmentItems) is { } item)
            slot.Equipment.Add(new() { Item = DataStore.Copy(item) });
        // Refresh runs even when the pick was cancelled.
        Refresh();
    }

    [RelayCommand(CanExecute = nameof(CanAddRecruitMutation))]
    private async Task AddRecruitMutation(RecruitSlot slot)
    {
        if (await Pick("TabMutations", DataStore.Mutations) is { } mutation)
            slot.Mutations.Add(new() { Item = DataStore.Copy(mutation) });
        Refresh();
    }

    /// <summary>
    /// Both checks are false for a null slot.
    /// </summary>
    private static bool CanAddRecruitEquipment(RecruitSlot? slot) => slot?.Archetype.CanUseEquipment == true;
    private static bool CanAddRecruitMutation(RecruitSlot? slot) => slot?.Archetype.CanBuyMutations == true;

    [RelayCommand]
    private void RemoveRecruitEquipment(WarriorEquipment item)
    {
        // The item is removed by reference from every slot, and only the slot that holds it
        // changes.
        foreach (var slot in NewSlots)
            slot.Equipment.Remove(item);
        Refresh();
    }

    [RelayCommand]
    private void RemoveRecruitMutation(WarriorMutation item)
    {
        foreach (var slot in NewSlots)
            slot.Mutations.Remove(item);
        Refresh();
    }

    public IAsyncRelayCommand ShowRecruitEquipmentDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowRecruitMutationDetailCommand => ShowDetailCommand;

    [RelayCommand]
    private void IncrementHenchmanTopUp(ExistingHenchmanTopUp topUp)
    {
        // The limit is the row type's MaxCount, and 0, meaning no type limit, when the row has no
        // type.
        if (CanRecruit(topUp.Row.Warrior.ArchetypeId, topUp.Row.Type?.MaxCount ?? 0))
            topUp.AddCount++;
        Refresh();
    }

    [RelayCommand]
    private void DecrementHenchmanTopUp(ExistingHenchmanTopUp topUp)
    {
        // The count never goes below zero.
        topUp.AddCount = Math.Max(0, topUp.AddCount - 1);
        Refresh();
    }

    public List<string> RecruitedHeroesRecapLines => [.. HeroRecruitRows.SelectMany(r => r.NameSlots).Select(s => $"{s.Name} ({s.Archetype.Name}, {LibraryChoices.Gold(s.Cost)})")];
    /// <summary>
    /// A group's cost is its count times the cost per figure.
    /// </summary>
    public List<string> RecruitedHenchmenRecapLines => [.. HenchmanRecruitRows.SelectMany(r => r.HenchmanGroupDrafts).Select(g => $"{g.Name} ×{g.Count} ({g.Archetype.Name}, {LibraryChoices.Gold(g.Count * g.Cost)})")];
    /// <summary>
    /// The price shown is the breakdown total from the last Refresh.
    /// </summary>
    public List<string> VeteranTopUpsRecapLines => [.. ExistingHenchmanTopUps.Where(t => t.HasAddCount).Select(t => $"{t.Name} +{t.AddCount} ({LibraryChoices.Gold(t.Breakdown.Total)})")];
    public bool HasRecruitmentRecap => RecruitedHeroesRecapLines.Count + RecruitedHenchmenRecapLines.Count + VeteranTopUpsRecapLines.Count > 0;
}
