using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// A hero, hired sword or henchman group of the warband in the end-of-game wizard: out of action
/// (a henchman group counts its figures), its injury rolls (its own is the first figure's), its
/// experience and the advances it earns.
/// </summary>
public partial class WarriorOutcomeRow : InjuryRoll
{
    private readonly Warband _warband;
    private readonly ProfileItem? _archetype;
    /// <summary>The kit he came out of the game with: what his rolls can take at Finish.</summary>
    private readonly List<WarriorEquipment> _kit;

    public WarriorOutcomeRow(Warrior warrior, Warband warband) : base(warrior.Kind == WarriorKind.Henchman ? InjuryCategory.Henchman : InjuryCategory.Hero)
    {
        Warrior = warrior;
        _warband = warband;
        _kit = [.. warrior.Equipment];
        _archetype = DataStore.WarriorArchetypes.ById(warrior.ArchetypeId) ?? (ProfileItem?)DataStore.HiredSwords.ById(warrior.ArchetypeId) ?? DataStore.DramatisPersonae.ById(warrior.ArchetypeId);
        SpecialRules = [.. (_archetype switch { WarriorArchetype a => a.SpecialRules, HiredSword h => h.SpecialRules, DramatisPersona d => d.SpecialRules, _ => [] })
            .Concat(warrior.Injuries.SelectMany(i => i.Item.SpecialRules)).DistinctBy(r => r.Id)];
    }

    public Warrior Warrior { get; }
    public string Name => Warrior.Name;
    public string ArchetypeName => _archetype?.Name ?? "";
    public bool IsHero => Warrior.Kind != WarriorKind.Henchman;
    public bool HasEquipment => Warrior.Equipment.Count > 0;
    /// <summary>His kit less what his rolls take (a hero robbed, or beaten in the pits): what the upkeep steps share out or recover.</summary>
    public List<WarriorEquipment> KeptKit => [.. Warrior.Equipment.Where(e => !IsHero || !AllRolls.Any(r => r.Takes(e)))];
    public bool HasSkills => Warrior.Skills.Count > 0;
    public List<SpecialRule> SpecialRules { get; }

    [ObservableProperty] public partial bool IsOutOfAction { get; set; }
    [ObservableProperty] public partial int OutOfActionCount { get; set; }
    public string OutOfActionLabel => $"{OutOfActionCount}/{Warrior.Count}";
    public ObservableCollection<InjurySubRollEntry> FigureInjuryRolls { get; } = [];

    partial void OnOutOfActionCountChanged(int value)
    {
        IsOutOfAction = value > 0;
        Resize(FigureInjuryRolls, value - 1, i => new(this, string.Format(Strings.Get("EndOfGameFigureLabel"), i + 2), InjuryCategory.Henchman));
    }

    [ObservableProperty] public partial string? MultipleInjuryCountRoll { get; set; }
    public bool ShowMultipleInjuriesSection => Result?.Id == EndOfGameTables.MultipleInjuries;
    private int? MultipleInjuryCount => EndOfGameTables.Parse(EndOfGameTables.MultipleInjuriesDice, MultipleInjuryCountRoll);
    public string? MultipleInjuryCountError => ShowMultipleInjuriesSection ? Error(MultipleInjuryCount is not null, MultipleInjuryCountRoll, EndOfGameTables.MultipleInjuriesDice) : null;
    public ObservableCollection<InjurySubRollEntry> MultipleInjuryRolls { get; } = [];

    partial void OnMultipleInjuryCountRollChanged(string? value) =>
        Resize(MultipleInjuryRolls, MultipleInjuryCount ?? 0, i => new(this, string.Format(Strings.Get("EndOfGameInjuryLabel"), i + 1), InjuryCategory.Hero));

    protected override IEnumerable<string?> Errors => [.. base.Errors, MultipleInjuryCountError];

    /// <summary>The rolls of the injury step: its own, the extra injuries, the other figures.</summary>
    public IEnumerable<InjuryRoll> Rolls => !IsOutOfAction ? [] : [this, .. ShowMultipleInjuriesSection ? MultipleInjuryRolls : [], .. IsHero ? [] : FigureInjuryRolls];
    private IEnumerable<InjuryRoll> AllRolls => Rolls.SelectMany(r => r.WithPitReroll);
    /// <summary>Figures lost: a hero is one.</summary>
    public int Deaths => IsHero ? (AllRolls.Any(r => r.IsDeath) ? 1 : 0) : Rolls.Count(r => r.IsDeath);
    public bool IsDead => Deaths >= Warrior.Count;
    /// <summary>A sub-roll may change the deaths (the Dead tag): the row's values refresh.</summary>
    internal void SubRollChanged() => OnPropertyChanged(nameof(Deaths));
    /// <summary>Gold the hero's rolls bring the treasury (ransom, pits), written at Finish.</summary>
    public int InjuryGold => IsHero ? AllRolls.Sum(r => r.Gold) : 0;
    public DramatisPersona PitFighterProfile { get; } = EndOfGameTables.PitFighter();
    public bool HasPitFighterEquipment => PitFighterEquipment.Count > 0;
    public List<EquipmentItem> PitFighterEquipment => PitFighterProfile.StartingEquipment;

    [ObservableProperty] public partial string? ExperienceGainedText { get; set; }
    public bool ShowsInExperienceStep => Warrior.GainsExperience && !IsDead;
    private int? Gained => string.IsNullOrWhiteSpace(ExperienceGainedText) ? 0 : int.TryParse(ExperienceGainedText, out var n) && n >= 0 ? n : null;
    public string? ValidationError => Gained is null ? Strings.Get("EndOfGameNumberError") : null;
    /// <summary>Experience won besides the typed one: a won pit fight, surviving against the odds, a share of the exploration's.</summary>
    private int Bonus => AllRolls.Sum(r => r.Experience) + DistributedExplorationExperience;
    private int ExperienceGain => ShowsInExperienceStep ? (Gained ?? 0) + Bonus : 0;
    public ObservableCollection<AdvanceRollEntry> Advances { get; } = [];

    partial void OnExperienceGainedTextChanged(string? value) => UpdateAdvances();

    /// <summary>One advance roll per threshold the new experience reaches.</summary>
    public void UpdateAdvances()
    {
        var reached = (IsHero ? EndOfGameTables.HeroThresholds : EndOfGameTables.HenchmanThresholds).Where(t => t > Warrior.Experience && t <= Warrior.Experience + ExperienceGain).ToList();
        foreach (var gone in Advances.Where(a => !reached.Contains(a.Threshold)).ToList())
            Advances.Remove(gone);
        foreach (var t in reached.Where(t => Advances.All(a => a.Threshold != t)))
            Advances.Add(new(Warrior, t, IsHero, _warband.Warriors.Count(w => w.Kind == WarriorKind.Hero && w.Status == WarriorStatus.Active) < EndOfGameTables.MaxHeroes));
    }

    public bool ValidateExperience() => ValidationError is null & Advances.Aggregate(true, (ok, a) => a.Validate() & ok);

    /// <summary>Change of the warband rating: experience of the figures left, minus the figures lost.</summary>
    public int RatingChange => ExperienceGain * (Warrior.Count - Deaths) - Deaths * (EndOfGameTables.RatingPerWarrior + Warrior.Experience);

    public string SummaryText
    {
        get
        {
            var parts = new[] { ExperienceGain > 0 ? string.Format(Strings.Get("EndOfGameSummaryExperience"), ExperienceGain) : null }
                .Concat(AllRolls.SelectMany(r => new[] { r.Result?.Name, r.Branch?.Name }))
                .Concat(ShowsInExperienceStep ? Advances.Select(a => a.GainText) : []).OfType<string>().ToList();
            return parts.Count == 0 ? Name : $"{Name}: {string.Join(", ", parts)}";
        }
    }

    /// <summary>Writes the row's outcome into the warband: a game missed counted down, injuries and deaths, then experience and advances.</summary>
    public void Finish(Warband warband)
    {
        var (gain, deaths, shows) = (ExperienceGain, Deaths, ShowsInExperienceStep);
        Warrior.GamesToMiss = Math.Max(Warrior.GamesToMiss - 1, 0);
        if (IsHero)
            foreach (var roll in AllRolls)
                roll.Apply(Warrior, warband, _kit);
        if (IsDead)
            Warrior.Status = WarriorStatus.Dead;
        else
            Warrior.Count -= deaths;
        if (!shows)
            return;
        Warrior.Experience += gain;
        foreach (var advance in Advances)
            advance.Apply(Warrior, warband);
    }

    private static void Resize(ObservableCollection<InjurySubRollEntry> list, int count, Func<int, InjurySubRollEntry> create)
    {
        while (list.Count > Math.Max(count, 0))
            list.RemoveAt(list.Count - 1);
        while (list.Count < count)
            list.Add(create(list.Count));
    }
}
