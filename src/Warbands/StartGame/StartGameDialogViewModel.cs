using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Localization;
using MordheimLedgerApp.Shared.Foundation;

namespace MordheimLedgerApp.Features.Warbands.StartGame;

/// <summary>
/// The check before a game: the old wounds, rolled now (on a 1 the warrior misses the game), who
/// misses the game and why, the dramatis personae's aid and the note for this game. Confirm starts
/// the game.
/// </summary>
public partial class StartGameDialogViewModel : DialogViewModel<bool>
{
    internal const string OldBattleWound = "old-battle-wound";
    private readonly Warband _warband;

    public StartGameDialogViewModel(Warband warband, List<WarriorRow> roster)
    {
        _warband = warband;
        OldWoundEntries = [.. roster.Select(r => new OldWoundWarriorEntry(r.Warrior)).Where(e => e.Rolls.Count > 0)];
        UnavailableWarriors = [.. roster.Where(r => r.IsSick).Select(r => new UnavailableWarriorRow(r, r.SickChipText)),
            .. from r in roster
               join e in OldWoundEntries on r.Warrior equals e.Warrior
               where e.Rolls.Any(roll => roll.Roll == 1)
               select new UnavailableWarriorRow(r, r.Warrior.Injuries.First(i => i.Item.Id == OldBattleWound).Name)];
        AidEntries = [.. roster.Where(r => r.CanToggleHostile).Select(r => new DramatisPersonaAidEntry(r))];
        AidRuleTierRows = [.. from e in AidEntries
                              join p in DataStore.DramatisPersonae on e.Row.Warrior.ArchetypeId equals p.Id
                              where p.RequiresRatingDisadvantage
                              select $"{p.Name}: {Strings.Get("DramatisPersonaRequiresRatingDisadvantagePh")}"];
    }

    public List<UnavailableWarriorRow> UnavailableWarriors { get; }
    public List<OldWoundWarriorEntry> OldWoundEntries { get; }
    public List<string> AidRuleTierRows { get; }
    public List<DramatisPersonaAidEntry> AidEntries { get; }
    public string? NextGameNote => _warband.NextGameNote;

    public bool HasUnavailableWarriors => UnavailableWarriors.Count > 0;
    public bool HasOldWoundRolls => OldWoundEntries.Count > 0;
    public bool HasAidEntries => AidEntries.Count > 0;
    public bool HasNextGameNote => !string.IsNullOrWhiteSpace(NextGameNote);
    public bool HasNothingToShow => !(HasUnavailableWarriors || HasOldWoundRolls || HasAidEntries || HasNextGameNote);

    [RelayCommand]
    private void Confirm()
    {
        _warband.GameInProgress = true;
        StorageService.Save();
        Close(true);
    }
}

/// <summary>A warrior with old battle wounds: one D6 for each.</summary>
public class OldWoundWarriorEntry(Warrior warrior)
{
    public Warrior Warrior => warrior;
    public List<OldWoundRollEntry> Rolls { get; } =
        [.. warrior.Injuries.Where(i => i.Item.Id == StartGameDialogViewModel.OldBattleWound).Select(_ => new OldWoundRollEntry(Dice.D6()))];
}

public record UnavailableWarriorRow(WarriorRow Row, string Reason);

public record OldWoundRollEntry(int Roll)
{
    public string Result => $"D6 {Roll}: {Strings.Get(Roll == 1 ? "StartGameOldWoundMisses" : "StartGameOldWoundFights")}";
}

/// <summary>A dramatis persona of the warband: whether it aids the warband or is hostile this battle.</summary>
public record DramatisPersonaAidEntry(WarriorRow Row)
{
    public string Summary => $"{Row.Name} · {Row.HostileToggleLabel}";
}
