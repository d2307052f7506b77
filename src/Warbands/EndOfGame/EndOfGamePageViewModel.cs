using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Domain;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// The end-of-game wizard on the current warband's game in progress, one step at a time: Back,
/// Next (refused while the step shows errors), Finish on the recap (writes the outcome into the
/// warband, saves it and ends the game), Exit (leaves; the progress waits for the next opening).
/// Steps are shown in the order of EndOfGameStepKind, those with nothing to do skipped; a step
/// shown per item (an injured warrior, a pit fight) is one step per item.
/// Other parts of the wizard plug in through the partial methods below: the Exploration* ones are
/// implemented in EndOfGamePageViewModel.Exploration.cs, the Upkeep* ones in .Upkeep.cs.
/// </summary>
public partial class EndOfGamePageViewModel : ObservableObject
{
    private static EndOfGamePageViewModel? _kept;
    private static readonly object?[] Once = [null];
    private readonly Warband _warband;
    private List<(EndOfGameStepKind Kind, object? Item)> _steps;
    private int _index;

    /// <summary>Once, when the wizard opens on the warband: the part sets up its state.</summary>
    partial void ExplorationStart(Warband warband);
    partial void UpkeepStart(Warband warband);
    /// <summary>For every step kind: a part sets <paramref name="items"/> for its kinds, one step per item ([null]: shown once); left null, the step is skipped.</summary>
    partial void ExplorationSteps(EndOfGameStepKind kind, ref IEnumerable<object?>? items);
    partial void UpkeepSteps(EndOfGameStepKind kind, ref IEnumerable<object?>? items);
    /// <summary>On Next: a part clears <paramref name="canLeave"/> while its step (kind, item) has errors, which it shows.</summary>
    partial void ExplorationCanLeave(EndOfGameStepKind kind, object? item, ref bool canLeave);
    partial void UpkeepCanLeave(EndOfGameStepKind kind, object? item, ref bool canLeave);
    /// <summary>The part's change to the warband rating (recap, and written at Finish).</summary>
    partial void ExplorationRating(ref int rating);
    partial void UpkeepRating(ref int rating);
    /// <summary>At Finish, before the save: the part writes its outcome into the warband.</summary>
    partial void ExplorationFinish(Warband warband);
    partial void UpkeepFinish(Warband warband);

    private EndOfGamePageViewModel(Warband warband)
    {
        _warband = warband;
        WarriorRows = [.. warband.Warriors.Where(w => w.Status == WarriorStatus.Active && w.Kind != WarriorKind.DramatisPersona).Select(w => new WarriorOutcomeRow(w, warband))];
        ExplorationStart(warband);
        UpkeepStart(warband);
        _steps = [.. Steps()];
    }

    /// <summary>The wizard of the current warband's game: the one left by Exit, else a new one.</summary>
    public static EndOfGamePageViewModel ForCurrent() => _kept is { } kept && kept._warband == DataStore.Current ? kept : _kept = new(DataStore.Current!);

    public LoadingState Loading { get; } = new();
    private (EndOfGameStepKind Kind, object? Item) Current => _steps[_index];
    public EndOfGameStepKind CurrentStepKind => Current.Kind;
    public bool CanGoBack => _index > 0;
    public bool IsLastStep => Current.Kind == EndOfGameStepKind.Recap;

    private IEnumerable<(EndOfGameStepKind, object?)> Steps() =>
        from kind in Enum.GetValues<EndOfGameStepKind>()
        from item in Occurrences(kind)
        select (kind, item);

    private IEnumerable<object?> Occurrences(EndOfGameStepKind kind)
    {
        IEnumerable<object?>? items = kind switch
        {
            EndOfGameStepKind.Result or EndOfGameStepKind.Captives or EndOfGameStepKind.OutOfAction or EndOfGameStepKind.Experience or EndOfGameStepKind.ScenarioRewards or EndOfGameStepKind.Recap => Once,
            EndOfGameStepKind.Injury => InjuredRows,
            EndOfGameStepKind.PitFight => InjuredRows.SelectMany(r => r.Rolls).Where(r => r.ShowSoldToThePits),
            _ => null,
        };
        ExplorationSteps(kind, ref items);
        UpkeepSteps(kind, ref items);
        return items ?? [];
    }

    [RelayCommand]
    private void Back() => Move(-1);

    [RelayCommand]
    private void Next()
    {
        var (kind, item) = Current;
        var ok = kind switch
        {
            EndOfGameStepKind.Injury => ((WarriorOutcomeRow)item!).Rolls.Aggregate(true, (all, r) => r.Validate() & all),
            EndOfGameStepKind.PitFight => ((InjuryRoll)item!).PitFight is var pit && (pit.WonPitFight || pit.Reroll.Validate()),
            EndOfGameStepKind.Experience => WarriorRows.Where(r => r.ShowsInExperienceStep).Aggregate(true, (all, r) => r.ValidateExperience() & all),
            _ => true,
        };
        ExplorationCanLeave(kind, item, ref ok);
        UpkeepCanLeave(kind, item, ref ok);
        if (ok)
            Move(1);
    }

    /// <summary>Steps follow the answers so far: the list is made again on every move.</summary>
    private void Move(int by)
    {
        var current = Current;
        _steps = [.. Steps()];
        _index = Math.Clamp(_steps.IndexOf(current) + by, 0, _steps.Count - 1);
        if (CurrentStepKind == EndOfGameStepKind.Experience)
            foreach (var row in WarriorRows)
                row.UpdateAdvances();
        OnPropertyChanged(string.Empty);
    }

    [RelayCommand]
    private Task Exit() => Shell.Current.Navigation.PopAsync();

    [RelayCommand]
    private async Task Finish()
    {
        Loading.IsLoading = true;
        _warband.Rating = ProjectedRating;
        UpkeepFinish(_warband);
        _warband.Treasury += Number(ScenarioGoldText);
        _warband.WyrdstoneShards += Number(ScenarioWyrdstoneText);
        foreach (var pick in ScenarioRewardItems)
            AddToStash(_warband, pick.Item);
        foreach (var row in WarriorRows)
            row.Finish(_warband);
        if (string.Join(". ", new[] { SelectedResult is null ? null : $"{Strings.Get("EndOfGameResultPh")}: {SelectedResult}", HasCapturedEnemies ? SummaryCapturedEnemiesText : null }.OfType<string>()) is { Length: > 0 } note)
            _warband.History.Add(new() { Text = note });
        ExplorationFinish(_warband);
        _warband.GameInProgress = false;
        StorageService.Save();
        _kept = null;
        Loading.IsLoading = false;
        await Shell.Current.Navigation.PopAsync();
    }

    /// <summary>Puts a copy of a library item in the warband's stash.</summary>
    internal static void AddToStash(Warband warband, EquipmentItem item)
    {
        if (warband.Inventory.FirstOrDefault(e => e.Item.Id == item.Id) is { } line)
            line.Quantity++;
        else
            warband.Inventory.Add(new() { Item = DataStore.Copy(item) });
    }

    private static int Number(string? text) => int.TryParse(text, out var n) ? n : 0;

    /// <summary>Opens the detail of a chip's library entry: the chip's item, or the entry it holds (its Item).</summary>
    internal static Task ShowChipDetail(object? chip) =>
        (chip as LibraryItem ?? chip?.GetType().GetProperty("Item")?.GetValue(chip) as LibraryItem) is { } item ? LibraryDetails.ShowAsync(item) : Task.CompletedTask;

    [RelayCommand]
    private Task ShowDetail(object? chip) => ShowChipDetail(chip);

    public IAsyncRelayCommand ShowScenarioItemDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowHatredArchetypeDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowInjuryBranchSpecialRuleDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowInjuryEquipmentDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowInjurySkillDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowWarriorSpecialRuleDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowPitFighterEquipmentDetailCommand => ShowDetailCommand;
    public IAsyncRelayCommand ShowPitFighterSpecialRuleDetailCommand => ShowDetailCommand;

    [RelayCommand]
    private Task ShowWarriorRecap(WarriorOutcomeRow row) => new WarriorRecapDialog(new(row)).ShowAsync();

    private static async Task<TItem?> Pick<TItem>(string titleKey, List<TItem> items) where TItem : LibraryItem =>
        await new ActionSheetDialog(new(Strings.Get(titleKey), Strings.Get("LibCancel"), [.. items.Select(i => new ActionSheetOption(i.Name))])).ShowAsync() is var i and >= 0
            ? items[i] : null;

    // Result
    public List<string> ResultOptions { get; } = [.. new[] { "EndOfGameResultVictory", "EndOfGameResultDefeat", "EndOfGameResultDraw" }.Select(k => Strings.Get(k))];
    /// <summary>The chosen result; the null its picker writes when its step view is taken down is ignored.</summary>
    public string? SelectedResult { get; set { if (value is not null) SetProperty(ref field, value); } }

    // Scenario rewards
    [ObservableProperty] public partial string? ScenarioGoldText { get; set; }
    [ObservableProperty] public partial string? ScenarioWyrdstoneText { get; set; }
    public ObservableCollection<EquipmentPick> ScenarioRewardItems { get; } = [];

    [RelayCommand]
    private async Task AddScenarioItem()
    {
        if (await Pick("AddItemButtonPh", DataStore.EquipmentItems) is { } item)
            ScenarioRewardItems.Add(new(item));
    }

    [RelayCommand]
    private void RemoveScenarioItem(EquipmentPick pick) => ScenarioRewardItems.Remove(pick);

    public List<string> ScenarioRewardsRecapLines =>
    [
        .. new[] { ("AddGoldPh", Number(ScenarioGoldText)), ("AddWyrdstonePh", Number(ScenarioWyrdstoneText)) }.Where(r => r.Item2 != 0).Select(r => $"{Strings.Get(r.Item1)}: {r.Item2}"),
        .. ScenarioRewardItems.Select(p => p.Name),
    ];
    public bool HasScenarioRewardsRecap => ScenarioRewardsRecapLines.Count > 0;

    // Warriors: out of action, injuries, pit fights, experience
    public List<WarriorOutcomeRow> WarriorRows { get; }
    private IEnumerable<WarriorOutcomeRow> InjuredRows => WarriorRows.Where(r => r.IsOutOfAction);

    [RelayCommand]
    private void DecrementOutOfAction(WarriorOutcomeRow row) => row.OutOfActionCount = Math.Max(0, row.OutOfActionCount - 1);

    [RelayCommand]
    private void IncrementOutOfAction(WarriorOutcomeRow row) => row.OutOfActionCount = Math.Min(row.Warrior.Count, row.OutOfActionCount + 1);

    public WarriorOutcomeRow? CurrentInjuryWarrior => Current is { Kind: EndOfGameStepKind.Injury or EndOfGameStepKind.PitFight, Item: InjuryRoll roll } ? roll as WarriorOutcomeRow ?? ((InjurySubRollEntry)roll).Row : null;
    public string? InjuryProgressLabel => CurrentInjuryWarrior is { } row ? $"{row.Name} ({InjuredRows.ToList().IndexOf(row) + 1}/{InjuredRows.Count()})" : null;
    public bool IsPitFightMainOccurrence => Current.Item is WarriorOutcomeRow;
    public InjurySubRollEntry? CurrentPitFightSubRoll => Current.Item as InjurySubRollEntry;
    public PitFightOutcome? CurrentPitFightOutcome => Current is { Kind: EndOfGameStepKind.PitFight, Item: InjuryRoll roll } ? roll.PitFight : null;

    [RelayCommand]
    private void AutoRoll(InjuryRoll roll) => roll.ManualRoll = EndOfGameTables.Roll(roll.RollPlaceholder).ToString();

    [RelayCommand]
    private void AutoRollMultipleInjuryCount(WarriorOutcomeRow row) => row.MultipleInjuryCountRoll = EndOfGameTables.Roll(EndOfGameTables.MultipleInjuriesDice).ToString();

    [RelayCommand]
    private void AutoRollDeepWound(InjuryRoll roll) => roll.DeepWoundSubRoll = EndOfGameTables.Roll(EndOfGameTables.DeepWoundDice).ToString();

    [RelayCommand]
    private void AutoRollHatred(InjuryRoll roll) => roll.HatredSubRoll = EndOfGameTables.Roll(EndOfGameTables.HatredDice).ToString();

    [RelayCommand]
    private void AutoRollInjuryBranch(InjuryRoll roll) => roll.InjuryBranchSubRoll = EndOfGameTables.Roll(EndOfGameTables.BranchDice).ToString();

    [RelayCommand]
    private async Task PickHatredWarbandArchetype(InjuryRoll roll)
    {
        if (await Pick("WarriorsHatredHeading", DataStore.WarbandArchetypes) is { } archetype)
            roll.HatredTargetWarbandArchetype = archetype;
    }

    [RelayCommand]
    private void RemoveHatredArchetype(InjuryRoll roll) => roll.HatredTargetWarbandArchetype = null;

    // Captives
    [ObservableProperty] public partial bool HasCapturedEnemies { get; set; }
    public ObservableCollection<CapturedEnemyEntry> CapturedEnemies { get; } = [];
    public int CapturedEnemyCount => CapturedEnemies.Count;

    [RelayCommand]
    private void DecrementCapturedEnemyCount()
    {
        if (CapturedEnemies.Count > 0)
            CapturedEnemies.RemoveAt(CapturedEnemies.Count - 1);
        OnPropertyChanged(nameof(CapturedEnemyCount));
    }

    [RelayCommand]
    private void IncrementCapturedEnemyCount()
    {
        CapturedEnemies.Add(new(string.Format(Strings.Get("EndOfGameCaptiveLabel"), CapturedEnemies.Count + 1)));
        OnPropertyChanged(nameof(CapturedEnemyCount));
    }

    public string SummaryCapturedEnemiesText =>
        $"{Strings.Get("EndOfGameCapturedEnemyCountLabel")}: {CapturedEnemyCount}" +
        (CapturedEnemies.Select(c => c.Name?.Trim()).Where(n => !string.IsNullOrEmpty(n)).ToList() is { Count: > 0 } names ? $" ({string.Join(", ", names)})" : "");

    // Recap
    private int ProjectedRating
    {
        get
        {
            var rating = _warband.Rating + WarriorRows.Sum(r => r.RatingChange);
            ExplorationRating(ref rating);
            UpkeepRating(ref rating);
            return rating;
        }
    }

    public string ProjectedWarbandRatingDisplay => string.Format(Strings.Get("EndOfGameRatingDisplay"), _warband.Rating, ProjectedRating);
}
