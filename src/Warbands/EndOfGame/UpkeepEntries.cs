using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>A dramatis persona or hired sword at upkeep: its cost, paid or let go (a free one stays).</summary>
public partial class UpkeepEntry(Warrior warrior) : ObservableObject
{
    public Warrior Warrior => warrior;
    public string DisplayName => warrior.Name;
    public int UpkeepCost => warrior.UpkeepCost;
    public virtual bool HasChoice => true;
    public List<string> ChoiceLabels { get; } = [Strings.Get("EndOfGameUpkeepPay"), Strings.Get("EndOfGameUpkeepLeave")];
    /// <summary>The choice; the null its picker writes when its step view is taken down is ignored.</summary>
    public string? SelectedChoiceLabel { get; set { if (value is not null && SetProperty(ref field, value)) ChoiceError = null; } }
    [ObservableProperty] public partial string? ChoiceError { get; set; }
    public bool Leaves => HasChoice && SelectedChoiceLabel == ChoiceLabels[1];
    public int Paid => HasChoice && SelectedChoiceLabel == ChoiceLabels[0] ? UpkeepCost : 0;
    public string RecapLine => string.Format(Strings.Get(Leaves ? "EndOfGameUpkeepLeft" : "EndOfGameUpkeepPaid"), DisplayName, Paid);
    public bool Validate() => (ChoiceError = HasChoice && SelectedChoiceLabel is null ? Strings.Get("EndOfGameChoiceError") : null) is null;
}

public class DramatisPersonaUpkeepEntry(Warrior warrior) : UpkeepEntry(warrior)
{
    public string UpkeepCostDisplay => LibraryChoices.Gold(UpkeepCost);
}

/// <summary>A hired sword at upkeep: one killed this game is neither paid nor let go (his row takes him off).</summary>
public class HiredSwordUpkeepEntry(WarriorOutcomeRow row) : UpkeepEntry(row.Warrior)
{
    public bool IsPrepaidFree => UpkeepCost == 0;
    public override bool HasChoice => !IsPrepaidFree && !row.IsDead;
}

/// <summary>A hired sword the warband may hire, or none.</summary>
public record HiredSwordOption(HiredSword? HiredSword)
{
    public string DisplayName => HiredSword is { } h ? $"{h.Name} ({LibraryChoices.Gold(h.HireCost)})" : Strings.Get("EndOfGameNoHire");
}

/// <summary>A stash item the pair seizes.</summary>
public class ReserveLine(EquipmentItem item) : EquipmentPick(item);

/// <summary>A member of the pair the leader duels.</summary>
public record DuelOpponentDisplay(DramatisPersona Persona)
{
    public List<EquipmentQuantityChip> Equipment => EquipmentQuantityChip.Group(Persona.StartingEquipment);
}

/// <summary>A warrior (or the stash, Warrior null) and the equipment it carries after the moves so far.</summary>
public record ReallocationCarrier(string Name, Warrior? Warrior, List<EquipmentPick> Items);

/// <summary>Stash items of one kind to sell: how many of the ones there, at half their cost each.</summary>
public partial class SellableEquipmentCandidate(WarbandEquipment line) : ObservableObject
{
    public EquipmentItem Item => line.Item;
    public string Name => line.Name;
    public string UnitSellPriceDisplay => LibraryChoices.Gold(line.SellValue);
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CountDisplay), nameof(CanDecrement), nameof(CanIncrement), nameof(IsSelected))]
    public partial int Count { get; set; }
    public string CountDisplay => $"{Count}/{line.Quantity}";
    public bool CanDecrement => Count > 0;
    public bool CanIncrement => Count < line.Quantity;
    public bool IsSelected => Count > 0;
    public int Total => Count * line.SellValue;
    public string SoldLabel => $"{Name} ×{Count} ({LibraryChoices.Gold(Total)})";
}

public class SellableEquipmentGroup(string name, IEnumerable<SellableEquipmentCandidate> items) : List<SellableEquipmentCandidate>(items)
{
    public string Name => name;
}

/// <summary>A new hero's name slot; its name field shows the warrior type until named.</summary>
public class RecruitHeroSlot(WarriorArchetype archetype) : WarriorNameSlot(archetype)
{
    public string ArchetypeLabel => DisplayLabel;
}

/// <summary>New figures for a henchman group: each costs its type, the group's kit (less what the stash gives) and a surcharge per experience point.</summary>
public partial class ExistingHenchmanTopUp(WarriorOutcomeRow row) : ObservableObject
{
    public WarriorOutcomeRow Row => row;
    public string Name => row.Name;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CountDisplay), nameof(HasAddCount))]
    public partial int AddCount { get; set; }
    public string CountDisplay => $"{row.Figures - row.Dismissed} +{AddCount}";
    public List<WarriorEquipment> CurrentEquipment => row.Warrior.Equipment;
    public bool HasAddCount => AddCount > 0;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(StashItemsUsedDisplay))]
    public partial HenchmanTopUpBreakdown Breakdown { get; set; } = new(0, [], 0, []);
    public string StashItemsUsedDisplay => string.Format(Strings.Get("EndOfGameStashUsed"), string.Join(", ", EquipmentQuantityChip.Group(Breakdown.StashUsed).Select(c => c.Name)));

    /// <summary>Prices the new figures, taking what it can from the stash's items (those taken are removed from it).</summary>
    public void Price(List<EquipmentItem> stash)
    {
        var used = new List<EquipmentItem>();
        var lines = row.Warrior.Equipment.GroupBy(e => e.Item.Id).Select(g =>
        {
            var needed = g.Count() * AddCount;
            var taken = stash.Where(i => i.Id == g.Key).Take(needed).ToList();
            taken.ForEach(i => stash.Remove(i));
            used.AddRange(taken);
            return new HenchmanEquipmentCostLine($"{g.First().Name} ×{needed}", (needed - taken.Count) * g.First().Item.Cost);
        });
        Breakdown = new(AddCount * (row.Type?.EffectiveCost ?? 0), [.. lines], AddCount * EndOfGameTables.TopUpSurchargePerExperience * row.ExperienceAfterGame, used);
    }
}

public record HenchmanTopUpBreakdown(int RecruitmentCost, List<HenchmanEquipmentCostLine> EquipmentLines, int SurchargeCost, List<EquipmentItem> StashUsed)
{
    public int Total => RecruitmentCost + EquipmentLines.Sum(l => l.Cost) + SurchargeCost;
    public bool HasStashSavings => StashUsed.Count > 0;
}

public record HenchmanEquipmentCostLine(string Name, int Cost);

/// <summary>The row's dismissal: a hero's box, a henchman group's figure count; and what the leader duel and top-ups need.</summary>
public partial class WarriorOutcomeRow
{
    [ObservableProperty] public partial bool IsDismissed { get; set; }
    [ObservableProperty] public partial int DismissCount { get; set; }
    /// <summary>The figures left after the game, and how many of them are dismissed.</summary>
    public int Figures => Warrior.Count - Deaths;
    public int Dismissed => Math.Clamp(DismissCount, 0, Math.Max(Figures, 0));
    public string DismissLabel => $"{DismissCount}/{Figures}";
    public WarriorArchetype? Type => _archetype as WarriorArchetype;
    public bool IsLeader => Type?.Category == WarriorArchetype.Captains;
    public int ExperienceAfterGame => Warrior.Experience + ExperienceGain;
    public int RatingPerFigure => EndOfGameTables.RatingPerWarrior + ExperienceAfterGame;

    partial void OnIsDismissedChanged(bool value) => DismissCount = value ? 1 : 0;
}
