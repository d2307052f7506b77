/*
 * Read-only card for a skill: its category label, the warband and warrior restrictions, and chips
 * that open through the base ShowDetailCommand.
 */
using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.Skills.CreateEdit;

public class SkillDetailDialogViewModel(Skill item) : LibraryDetailDialogViewModel<Skill>(item)
{
    public string CategoryLabel => Label(Item.Category);

    /// <summary>
    /// The header text is built from the restricted warbands.
    /// </summary>
    public string RestrictedWarbandsHeaderText => RestrictedWarbandsHeader(Item.RestrictedWarbands);

    public List<WarbandArchetype> RestrictedWarbands => Item.RestrictedWarbands;

    public List<WarriorArchetype> RestrictedWarriors => Item.RestrictedWarriors;

    public ICommand ShowWarbandDetailCommand => ShowDetailCommand;

    public ICommand ShowWarriorDetailCommand => ShowDetailCommand;
}
