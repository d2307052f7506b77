namespace MordheimLedgerApp.Features.Warbands.EndOfGame;

/// <summary>
/// The wizard's steps in the order it shows them (the recap's section order). Each kind is shown by
/// Steps/{kind}StepView (StepKindToViewConverter).
/// </summary>
public enum EndOfGameStepKind
{
    Result, ExplorationRoll, ExplorationResult, Captives, OutOfAction, Injury, PitFight, Experience,
    WyrdstoneSale, AvailableVeterans, RareItems, RareItemPurchase, DramatisPersonae, PairEngagement, PairDuel,
    HiredSwords, DismissWarriors, ScenarioRewards, EquipmentReallocation, EquipmentTrading, RecruitHeroesCount,
    RecruitHeroDetail, RecruitHenchmenCount, RecruitHenchmenEquipment, RecruitHenchmenNames, RecruitVeteranTopUp, Recap,
}
