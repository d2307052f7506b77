using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Foundation;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// One roll on an injury table of the library, typed or rolled by the app, with the follow-ups its
/// result asks for: deep wound, captured (ransom), hatred (target), injury branch, sold to the pits.
/// An error shows once a value is typed, and for empty values once Next was tried (Validate).
/// </summary>
public abstract partial class InjuryRoll(InjuryCategory table) : ObservableObject
{
    private PitFightOutcome? _pitFight;
    protected bool Checked;
    /// <summary>The highest roll that counts, and whether hatred and branch follow-ups apply (not after a lost pit fight).</summary>
    protected int MaxRoll = 66;
    protected bool AllFollowUps = true;

    [ObservableProperty] public partial string? ManualRoll { get; set; }
    [ObservableProperty] public partial string? DeepWoundSubRoll { get; set; }
    [ObservableProperty] public partial bool IsRansomed { get; set; }
    [ObservableProperty] public partial string? RansomAmount { get; set; }
    [ObservableProperty] public partial string? HatredSubRoll { get; set; }
    [ObservableProperty] public partial string? HatredTargetFreeTextInput { get; set; }
    [ObservableProperty] public partial WarbandArchetype? HatredTargetWarbandArchetype { get; set; }
    [ObservableProperty] public partial string? InjuryBranchSubRoll { get; set; }

    /// <summary>Any change may change every value shown: they all refresh.</summary>
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        if (e.PropertyName is { Length: > 0 })
            base.OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    public string RollPlaceholder => table == InjuryCategory.Hero ? EndOfGameTables.HeroInjuryDice : EndOfGameTables.HenchmanInjuryDice;
    public Injury? Result => EndOfGameTables.Parse(RollPlaceholder, ManualRoll) is { } n && n <= MaxRoll ? Find(table, null, n) : null;
    public string? RollError => Error(Result is not null, ManualRoll, RollPlaceholder);
    public string? InjuryResultText => Describe(Result);

    public bool ShowDeepWoundSubRoll => Is(EndOfGameTables.DeepWound);
    private int? DeepWoundGames => EndOfGameTables.Parse(EndOfGameTables.DeepWoundDice, DeepWoundSubRoll);
    public string? DeepWoundRollError => ShowDeepWoundSubRoll ? Error(DeepWoundGames is not null, DeepWoundSubRoll, EndOfGameTables.DeepWoundDice) : null;
    public string? DeepWoundConfirmationText => DeepWoundGames is { } n ? string.Format(Strings.Get("EndOfGameDeepWoundText"), n) : null;

    public bool ShowCapturedChoice => Is(EndOfGameTables.Captured);
    private int? Ransom => int.TryParse(RansomAmount, out var n) && n >= 0 ? n : null;
    public string? CapturedChoiceError => ShowCapturedChoice && IsRansomed && Ransom is null && (Checked || !string.IsNullOrEmpty(RansomAmount))
        ? Strings.Get("EndOfGameNumberError") : null;

    public bool ShowHatredSection => AllFollowUps && Result?.SpecialRules.Any(r => r.Id == EndOfGameTables.Hatred) == true;
    private (string Range, string? Prompt)? HatredTarget =>
        EndOfGameTables.Parse(EndOfGameTables.HatredDice, HatredSubRoll) is { } n ? EndOfGameTables.HatredTargets.First(t => Dice.InRange(t.Range, n)) : null;
    public bool ShowHatredFreeTextEntry => HatredTarget is { Prompt: not null };
    public bool ShowHatredArchetypePicker => HatredTarget is { Prompt: null };
    public string? HatredFreeTextPlaceholder => HatredTarget?.Prompt is { } key ? Strings.Get(key) : null;
    private string? HatredTargetName => ShowHatredFreeTextEntry
        ? HatredTargetFreeTextInput?.Trim() is { Length: > 0 } text ? text : null
        : HatredTargetWarbandArchetype?.Name;
    public string? HatredTargetDisplayName => HatredTargetName is { } name ? string.Format(Strings.Get("EndOfGameHatredTarget"), name) : null;
    public string? HatredRollError => !ShowHatredSection ? null
        : HatredTarget is null ? Error(false, HatredSubRoll, EndOfGameTables.HatredDice)
        : HatredTargetName is null && Checked ? Strings.Get("EndOfGameChoiceError") : null;

    public bool ShowInjuryBranchSubRoll => AllFollowUps && Result is { } r && DataStore.Injuries.Any(i => i.Parent == r);
    public Injury? Branch => ShowInjuryBranchSubRoll && EndOfGameTables.Parse(EndOfGameTables.BranchDice, InjuryBranchSubRoll) is { } n ? Find(InjuryCategory.Branch, Result, n) : null;
    public string? InjuryBranchRollError => ShowInjuryBranchSubRoll ? Error(Branch is not null, InjuryBranchSubRoll, EndOfGameTables.BranchDice) : null;
    public string? InjuryBranchResultText => Describe(Branch);
    public List<SpecialRule> InjuryBranchSpecialRules => Branch?.SpecialRules ?? [];
    public bool HasInjuryBranchSpecialRules => InjuryBranchSpecialRules.Count > 0;

    public bool ShowSoldToThePits => Is(EndOfGameTables.SoldToThePits);
    public PitFightOutcome PitFight => _pitFight ??= new(this is InjurySubRollEntry s ? s.Row : (WarriorOutcomeRow)this);

    /// <summary>Dead, or captured and not ransomed: the warrior is lost.</summary>
    public bool IsDeath => Is(EndOfGameTables.Dead) || Is(EndOfGameTables.HenchmanDead) || (ShowCapturedChoice && !IsRansomed);

    /// <summary>Gold the roll brings the treasury: a won pit fight's, less a ransom paid.</summary>
    public int Gold => (ShowSoldToThePits && PitFight.WonPitFight ? EndOfGameTables.PitFightGold : 0) - (ShowCapturedChoice && IsRansomed ? Ransom ?? 0 : 0);
    /// <summary>Experience the roll brings: a won pit fight's, or surviving against the odds.</summary>
    public int Experience => (ShowSoldToThePits && PitFight.WonPitFight ? EndOfGameTables.PitFightExperience : 0) + (Is(EndOfGameTables.SurvivesAgainstTheOdds) ? EndOfGameTables.SurvivorExperience : 0);

    /// <summary>This roll and, after a lost pit fight, the roll that followed.</summary>
    public IEnumerable<InjuryRoll> WithPitReroll => ShowSoldToThePits && !PitFight.WonPitFight ? [this, PitFight.Reroll] : [this];

    protected virtual IEnumerable<string?> Errors => [RollError, DeepWoundRollError, CapturedChoiceError, HatredRollError, InjuryBranchRollError];

    /// <summary>Shows the errors of empty values too; true when the roll and its follow-ups are complete.</summary>
    public bool Validate()
    {
        Checked = true;
        OnPropertyChanged(string.Empty);
        return Errors.All(e => e is null);
    }

    /// <summary>
    /// Writes the roll's outcome on a hero: injuries kept, missed games, the equipment it takes (of <paramref name="kit"/>, the kit
    /// he came out of the game with, not what was moved to him since), ransom paid, hatred.
    /// </summary>
    public void Apply(Warrior warrior, Warband warband, List<WarriorEquipment> kit)
    {
        warrior.Injuries.AddRange(new[] { Result, Branch }.OfType<Injury>().Where(i => !EndOfGameTables.NotKept.Contains(i.Id)).Select(i => new WarriorInjury { Item = DataStore.Copy(i) }));
        warrior.GamesToMiss += (ShowDeepWoundSubRoll ? DeepWoundGames ?? 0 : 0) + (EndOfGameTables.MissesNextGame.Contains(Branch?.Id) ? 1 : 0);
        warrior.Equipment.RemoveAll(e => kit.Contains(e) && Takes(e));
        warband.Treasury += Gold;
        if (ShowHatredSection && HatredTargetName is { } hated)
            warrior.Hatreds.Add(hated);
    }

    /// <summary>Whether the roll takes an item of the hero's kit: all of it when robbed, weapons and armour after a lost pit fight.</summary>
    public bool Takes(WarriorEquipment item) => Is(EndOfGameTables.Robbed) || (ShowSoldToThePits && !PitFight.WonPitFight && EndOfGameTables.LostInThePits.Contains(item.Item.Category));

    private static string? Describe(Injury? injury) => injury is null ? null : injury.Description is { Length: > 0 } d ? $"{injury.Name}: {d}" : injury.Name;

    private bool Is(string id) => Result?.Id == id;

    private static Injury? Find(InjuryCategory category, Injury? parent, int roll) =>
        DataStore.Injuries.FirstOrDefault(i => i.Category == category && i.Parent == parent && Dice.InRange(i.RollRange, roll));

    protected string? Error(bool ok, string? text, string dice) =>
        ok || (string.IsNullOrEmpty(text) && !Checked) ? null : string.Format(Strings.Get("EndOfGameRollError"), dice);
}

/// <summary>An injury roll of a warrior's row besides its main one: an extra injury, a henchman figure, or the roll after a lost pit fight.</summary>
public partial class InjurySubRollEntry : InjuryRoll
{
    public InjurySubRollEntry(WarriorOutcomeRow row, string label, InjuryCategory table, bool afterPitFight = false) : base(table)
    {
        Row = row;
        Label = label;
        PropertyChanged += (_, _) => row.SubRollChanged();
        if (afterPitFight)
            (MaxRoll, AllFollowUps) = (EndOfGameTables.PitRerollMax, false);
    }

    public WarriorOutcomeRow Row { get; }
    public string Label { get; }
}

/// <summary>A fight in the pits: won, or lost with a new roll for death or injury.</summary>
public partial class PitFightOutcome(WarriorOutcomeRow row) : ObservableObject
{
    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasSoldToPitsRerollRoll))] public partial bool WonPitFight { get; set; }
    public bool HasSoldToPitsRerollRoll => !WonPitFight;
    public InjurySubRollEntry Reroll { get; } = new(row, Strings.Get("EndOfGameSoldToPitsRerollHeading"), InjuryCategory.Hero, true);
    public List<InjurySubRollEntry> SoldToPitsRerollRoll => [Reroll];
}
