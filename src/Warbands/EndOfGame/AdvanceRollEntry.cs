/*
 * Models one advance roll of the end-of-game wizard, from the typed or rolled dice to the change
 * it makes to a warrior. Roll selects a table entry, and OnRollChanged then rebuilds the choices.
 * For a promotion it also creates nested entries for the new hero's roll and for the remaining
 * group. Every other value is computed from the current inputs and raised together on any change.
 * Validate must pass before Apply, which trusts that the gain, name and skill categories are set
 * and runs the nested entries after its own change.
 */
using System.ComponentModel;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Foundation;
using MordheimLedgerApp.Shared.Tables;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// An advance earned at an experience threshold: a 2D6 roll (typed or rolled) on the hero or
/// henchman table; a result of two stats is settled by a D6 or a choice, a new skill by a choice.
/// A henchman's promotion names the new hero, takes two skill lists and rolls a hero advance; the
/// rest of the group rolls again.
/// </summary>
public partial class AdvanceRollEntry : ObservableObject
{
    private readonly Warrior _warrior;
    private readonly Advance[] _table;
    private readonly bool _rest;
    private bool _checked;

    public AdvanceRollEntry(Warrior warrior, int threshold, bool hero, bool canPromote, string? label = null, bool rest = false)
    {
        (_warrior, Threshold, _table, CanPromote, _rest) = (warrior, threshold, hero ? EndOfGameTables.HeroAdvances : EndOfGameTables.HenchmanAdvances, canPromote, rest);
        Label = label ?? string.Format(Strings.Get("EndOfGameAdvanceLabel"), threshold);
        // The rolled number is written as text into Roll, so it goes through the same parsing and
        // OnRollChanged as a typed value.
        AutoRollCommand = new RelayCommand(() => Roll = EndOfGameTables.Roll(EndOfGameTables.AdvanceDice).ToString());
    }

    public int Threshold { get; }
    public string Label { get; }
    public string RollPlaceholder => EndOfGameTables.AdvanceDice;
    public IRelayCommand AutoRollCommand { get; }
    [ObservableProperty] public partial string? Roll { get; set; }
    [ObservableProperty] public partial string? SubRoll { get; set; }
    [ObservableProperty] public partial string? SelectedChoice { get; set; }
    public List<string> Choices { get; private set; } = [];

    public bool CanPromote { get; }
    [ObservableProperty] public partial string? PromotedWarriorName { get; set; }
    [ObservableProperty] public partial string? SelectedPromotionCategoryLabel1 { get; set; }
    [ObservableProperty] public partial string? SelectedPromotionCategoryLabel2 { get; set; }
    /// <summary>
    /// The options are the enum's own names, which lets Apply turn the two picks back into values
    /// with Enum.Parse.
    /// </summary>
    public List<string> SkillCategoryOptions { get; } = [.. Enum.GetNames<SkillCategory>()];
    public AdvanceRollEntry? NestedHeroRoll { get; private set; }
    public AdvanceRollEntry? NestedHenchmanRoll { get; private set; }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // Every named change is followed by one with an empty name, refreshing all computed
        // properties; a change already raised with an empty name, as in Validate, is not raised a
        // second time.
        if (e.PropertyName is { Length: > 0 })
            base.OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    /// <summary>
    /// Null while Roll does not parse for the advance dice or when no table range holds the number.
    /// </summary>
    public Advance? Result => EndOfGameTables.Parse(EndOfGameTables.AdvanceDice, Roll) is { } n ? _table.FirstOrDefault(a => Dice.InRange(a.Range, n)) : null;
    public bool IsPromotionResult => Result?.Gains[0] == "Promotion";
    private bool IsSkill => Result?.Gains[0] == "Skill";
    /// <summary>
    /// Two gains with Choose off are settled by a D6, where 3 or less takes the first gain and
    /// anything higher the second; with Choose on, the gains become Choices instead.
    /// </summary>
    public bool HasSubRoll => Result is { Gains.Length: 2, Choose: false };
    public bool HasChoice => Choices.Count > 0;

    /// <summary>What the advance gives: a stat, a skill's name, "Promotion"; null while unsettled.</summary>
    private string? Gain => Result is not { } r ? null
        : HasChoice ? SelectedChoice
        : HasSubRoll ? EndOfGameTables.Parse("D6", SubRoll) is { } n ? r.Gains[n <= 3 ? 0 : 1] : null
        : r.Gains[0];

    /// <summary>
    /// Skill and promotion results show a heading; any other result lists every gain with "+1", so
    /// two gains A and B show "+1 A / +1 B" until the D6 or the choice settles one.
    /// </summary>
    public string? ResultText => Result is not { } r ? null
        : IsSkill ? Strings.Get("EndOfGameAdvanceSkill")
        : IsPromotionResult ? Strings.Get("EndOfGamePromotionHeading")
        : string.Join(" / ", r.Gains.Select(g => "+1 " + g));

    public string? GainText => Gain is not { } g ? null : IsPromotionResult ? $"{ResultText}: {PromotedWarriorName}" : IsSkill ? g : "+1 " + g;

    /// <summary>
    /// Tested in this order: no result, a promotion this entry may not take, a promotion missing
    /// its name or categories, an unparsed D6, an unmade choice. Empty inputs count only once
    /// Validate has run, but typed text that fails to parse is reported at once.
    /// </summary>
    public string? Error =>
        Result is null ? (_checked || !string.IsNullOrEmpty(Roll) ? string.Format(Strings.Get("EndOfGameRollError"), EndOfGameTables.AdvanceDice) : null)
        : IsPromotionResult && (!CanPromote || _rest) ? Strings.Get("EndOfGameRollAgain")
        : IsPromotionResult ? (_checked && (string.IsNullOrWhiteSpace(PromotedWarriorName) || SelectedPromotionCategoryLabel1 is null || SelectedPromotionCategoryLabel2 is null)
            ? Strings.Get("EndOfGamePromotionRequired") : null)
        : HasSubRoll && Gain is null && (_checked || !string.IsNullOrEmpty(SubRoll)) ? string.Format(Strings.Get("EndOfGameRollError"), "D6")
        : Gain is null && _checked ? Strings.Get("EndOfGameChoiceError") : null;

    partial void OnRollChanged(string? value)
    {
        // A skill result offers every library skill the warrior does not have yet, matched by Id;
        // a Choose result offers its own gains; any other result offers none.
        Choices = IsSkill ? [.. DataStore.Skills.Where(s => _warrior.Skills.All(k => k.Item.Id != s.Id)).Select(s => s.Name)]
            : Result is { Choose: true } r ? [.. r.Gains] : [];
        // An earlier choice may not be offered for the new roll, so it is dropped.
        SelectedChoice = null;
        var promoted = IsPromotionResult && CanPromote && !_rest;
        // While the roll stays a promotion, an existing nested entry is kept, so what was typed
        // into it survives retyping the roll; any other result drops both. The nested hero roll
        // cannot promote again.
        NestedHeroRoll = promoted ? NestedHeroRoll ?? new(_warrior, 0, true, false, Strings.Get("EndOfGamePromotionHeroRollHeading")) : null;
        // Only a group of more than one figure has a remainder; its entry is made with rest set,
        // so a promotion rolled there asks for another roll.
        NestedHenchmanRoll = promoted && _warrior.Count > 1
            ? NestedHenchmanRoll ?? new(_warrior, 0, false, false, Strings.Get("EndOfGamePromotionRemainderHeading"), true) : null;
    }

    /// <summary>Shows the errors of empty values too; true when the advance is settled.</summary>
    public bool Validate()
    {
        _checked = true;
        OnPropertyChanged(string.Empty);
        // The non-short-circuit & runs every Validate, so the nested entries show their errors
        // even when this entry has already failed.
        return Error is null & (NestedHeroRoll?.Validate() ?? true) & (NestedHenchmanRoll?.Validate() ?? true);
    }

    public void Apply(Warrior warrior, Warband warband)
    {
        if (IsPromotionResult)
        {
            // The promoted figure leaves its group as a hero (the whole group, if it was alone).
            var hero = warrior.Count == 1 ? warrior : new Warrior
            {
                ArchetypeId = warrior.ArchetypeId, Experience = warrior.Experience, StartingCost = warrior.StartingCost,
                Stats = JsonSerializer.Deserialize<WarriorStats>(JsonSerializer.Serialize(warrior.Stats))!,
                Equipment = [.. warrior.Equipment], Skills = [.. warrior.Skills],
            };
            (hero.Kind, hero.Name) = (WarriorKind.Hero, PromotedWarriorName!.Trim());
            // Both picks come from SkillCategoryOptions, and Validate requires both, so Parse
            // succeeds on a validated entry.
            hero.SkillCategories = [Enum.Parse<SkillCategory>(SelectedPromotionCategoryLabel1!), Enum.Parse<SkillCategory>(SelectedPromotionCategoryLabel2!)];
            // Only a split-off hero is added; a lone figure was changed in place and is already in
            // the roster.
            if (hero != warrior)
            {
                // The group loses the promoted figure, and then the remaining figures take their
                // own advance.
                warrior.Count--;
                warband.Warriors.Add(hero);
                NestedHenchmanRoll?.Apply(warrior, warband);
            }
            // The hero's extra advance goes to the promoted figure whether it was split off or
            // changed in place.
            NestedHeroRoll?.Apply(hero, warband);
        }
        else if (IsSkill)
            warrior.Skills.Add(new() { Item = DataStore.Copy(DataStore.Skills.First(s => s.Name == Gain)) });
        else if (typeof(WarriorStats).GetProperty(Gain!) is { } stat)
            stat.SetValue(warrior.Stats, (int)stat.GetValue(warrior.Stats)! + 1);
    }
}
