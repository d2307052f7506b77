/*
 * Detail view model for a warrior archetype. It reuses the warband detail's Count so unset limits
 * show a dash, shows a dash when there is no equipment list, and maps its special rule command to
 * the base's.
 */
using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit.WarbandArchetypeDetailDialogViewModel;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

public class WarriorArchetypeDetailDialogViewModel(WarriorArchetype item) : LibraryDetailDialogViewModel<WarriorArchetype>(item)
{
    public string RoleDisplay => Item.Category;
    public string MinCountDisplay => Count(Item.MinCount);
    public string MaxCountDisplay => Count(Item.MaxCount);
    public string EquipmentListDisplay => Item.EquipmentList?.Name ?? "–";
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
}
