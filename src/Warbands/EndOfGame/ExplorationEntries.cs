using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// An input row of the exploration steps: a roll typed or rolled by the app (AutoRoll). An error
/// shows once a value is typed, and for an empty value once Next was tried (Checked). Any change
/// refreshes the row and tells the wizard.
/// </summary>
public abstract partial class ExplorationEntry(string dice, Action changed) : ObservableObject
{
    public string Dice => dice;
    public bool Checked { get; set { field = value; OnPropertyChanged(string.Empty); } }
    [ObservableProperty] public partial string? ManualRoll { get; set; }
    public int? Roll => ExplorationTables.Parse(dice, ManualRoll);
    public virtual string? RollError => Error(dice, ManualRoll, Checked);

    [RelayCommand]
    private void AutoRoll() => ManualRoll = ExplorationTables.Roll(dice).ToString();

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        if (e.PropertyName is not { Length: > 0 })
            return;
        base.OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
        changed();
    }

    internal static string? Error(string dice, string? text, bool shown) =>
        ExplorationTables.Parse(dice, text) is null && (shown || !string.IsNullOrEmpty(text)) ? string.Format(Strings.Get("EndOfGameRollError"), dice) : null;
}

/// <summary>One exploration die.</summary>
public partial class ExplorationDieEntry(Action changed) : ExplorationEntry(ExplorationTables.Die, changed);

/// <summary>A find of the exploration result checked on its own D6, with the item it gives when found.</summary>
public partial class IndependentOutcomeEntry(ExplorationCheck check, Action changed) : ExplorationEntry(ExplorationTables.Die, changed)
{
    public string Label => check.Name;
    public string ThresholdLabel => string.Format(Strings.Get("EndOfGameCheckThreshold"), check.Threshold);
    public string? CheckRoll { get => ManualRoll; set => ManualRoll = value; }
    public ICommand AutoRollCheckCommand => AutoRollCommand;
    public string? CheckRollError => IsAuto ? null : RollError;
    public bool IsAuto => check.Threshold == 0;
    public bool ShowResult => Roll is not null;
    public bool Missed => Roll < check.Threshold;
    public bool Found => IsAuto || Roll >= check.Threshold;

    public string OutcomeDisplayText => $"{Label}: {Strings.Get(Found ? "EndOfGameFound" : IsAuto || ShowResult ? "EndOfGameNotFound" : "EndOfGameToCheck")}";
    public string? IconCircleGlyph => null;
    public EquipmentCategory? OutcomeType => check.Category;
    public bool RequiresItemSelection => Found && check.Category is not null && !check.Blessed;
    public bool SupportsBlessedSelection => Found && check.Blessed;
    public bool IsBlessedRequired => check.Blessed;
    /// <summary>The item chosen (first offered until then); the null a picker writes when taken down is ignored.</summary>
    public EquipmentItem? ResolvedItem { get => field ??= Offered(false); set { if (value is not null) SetProperty(ref field, value); } }
    public EquipmentItem? ResolvedBlessedItem { get => field ??= Offered(true); set { if (value is not null) SetProperty(ref field, value); } }
    public string? ResolvedItemDetails => ResolvedItem?.Description;
    public string? ResolvedBlessedItemDetails => ResolvedBlessedItem?.Description;
    public Stream? ReferenceImageStream => null;
    public string? ReferenceImageUrl => Item?.ImagePath;
    /// <summary>The item found, if any.</summary>
    public EquipmentItem? Item => !Found || check.Category is null ? null : check.Blessed ? ResolvedBlessedItem : ResolvedItem;
    public WarbandEquipment? ResolvedArtefactItem => Item is { } item ? new() { Item = item } : null;
    public string? ArtefactRollError { get; set; }
    public ICommand ShowResolvedArtefactDetailCommand => field ??= new AsyncRelayCommand(() => EndOfGamePageViewModel.ShowChipDetail(Item));

    private EquipmentItem? Offered(bool blessed) => check.Category is { } category
        ? (blessed ? Library.Shared.Models.EndOfGameSearchableProviders.BlessedByCategory : Library.Shared.Models.EndOfGameSearchableProviders.ByCategory)(category).FirstOrDefault()
        : null;
}

/// <summary>A hero's search for a rare item: the item sought and the 2D6 roll; found at its rarity or more. Bought on the next step.</summary>
public partial class RareItemSearchEntry(WarriorOutcomeRow row, Action changed) : ExplorationEntry(ExplorationTables.RareItemDice, changed)
{
    public WarriorOutcomeRow Row => row;
    public string Name => row.Name;
    public List<EquipmentItem> ItemOptions { get; } = [.. DataStore.EquipmentItems.Where(i => i.Rarity is not null)];
    /// <summary>The item sought; the null a picker writes when taken down is ignored.</summary>
    public EquipmentItem? SoughtItem { get; set { if (value is not null) SetProperty(ref field, value); } }
    public override string? RollError => SoughtItem is null ? null : base.RollError;
    public bool Found => Roll >= SoughtItem?.Rarity;
    public string? ResultText => SoughtItem is null || Roll is null ? null : Strings.Get(Found ? "EndOfGameFound" : "EndOfGameNotFound");
    [ObservableProperty] public partial bool IsBought { get; set; }
    public int GoldCost => SoughtItem!.ShardCost > 0 ? 0 : SoughtItem.Cost;
    public int ShardCost => SoughtItem!.ShardCost ?? 0;
    public string CostLabel => $"{SoughtItem!.Name}: " + string.Format(Strings.Get(ShardCost > 0 ? "EndOfGameShardCost" : "EndOfGameGoldCost"), ShardCost > 0 ? ShardCost : GoldCost);
}

/// <summary>A row of the wyrdstone sale chart: the gold for so many shards, per warband size; the applicable cell is highlighted.</summary>
public class WyrdstoneSaleTableRow(int shards, int[] prices, int highlighted)
{
    public string ShardsLabel => shards.ToString();
    public int Bucket1 => prices[0];
    public int Bucket2 => prices[1];
    public int Bucket3 => prices[2];
    public int Bucket4 => prices[3];
    public int Bucket5 => prices[4];
    public int Bucket6 => prices[5];
    /// <summary>1-6, the highlighted column; 0 for none.</summary>
    public int HighlightedBucketNumber => highlighted;
}

public partial class WarriorOutcomeRow
{
    /// <summary>Experience of the exploration result shared out to this hero.</summary>
    [ObservableProperty] public partial int DistributedExplorationExperience { get; set; }
}
