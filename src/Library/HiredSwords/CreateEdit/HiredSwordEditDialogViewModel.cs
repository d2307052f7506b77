/*
 * Edit dialog for a hired sword. Movement text and the skill-category checkboxes are kept in the
 * view model and written to Item only in Save, before the base save. Starting equipment, special
 * rules and magic schools are EntryLists paired with their DataStore catalogues, and their Pick,
 * Open and Drop commands are exposed under dialog names. The warband restriction is an embedded
 * editor view.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit;

public partial class HiredSwordEditDialogViewModel(HiredSword item, bool isNew) : LibraryEditDialogViewModel<HiredSword>(item, isNew)
{
    [ObservableProperty]
    public partial string? MovementInput { get; set; } = item.MovementDisplay;

    /// <summary>
    /// One option per SkillCategory value, in enum order, checked when the item already lists that
    /// category; the item's list is not touched until Save.
    /// </summary>
    public ObservableCollection<SkillCategoryOption> SkillCategoryOptions { get; } =
        [.. Enum.GetValues<SkillCategory>().Select(c => new SkillCategoryOption(c, Label(c), item.SkillCategories.Contains(c)))];

    public EntryList<EquipmentItem> StartingEquipment { get; } = new(item.StartingEquipment, DataStore.EquipmentItems);
    public ICommand AddStartingEquipmentCommand => StartingEquipment.PickCommand;
    public ICommand ShowStartingEquipmentDetailCommand => StartingEquipment.OpenCommand;
    public ICommand RemoveStartingEquipmentCommand => StartingEquipment.DropCommand;

    public EntryList<SpecialRule> SpecialRules { get; } = new(item.SpecialRules, DataStore.SpecialRules);
    public ICommand ShowSpecialRuleDetailCommand => SpecialRules.OpenCommand;
    public ICommand AddSpecialRuleCommand => SpecialRules.PickCommand;
    public ICommand RemoveSpecialRuleCommand => SpecialRules.DropCommand;

    public EntryList<MagicSchool> MagicSchools { get; } = new(item.MagicSchools, DataStore.MagicSchools);
    public ICommand ShowMagicSchoolDetailCommand => MagicSchools.OpenCommand;
    public ICommand AddMagicSchoolCommand => MagicSchools.PickCommand;
    public ICommand RemoveMagicSchoolCommand => MagicSchools.DropCommand;

    public View WarbandRestriction { get; } = new WarbandRestrictionEditorView { Editor = new(item.RestrictedWarbands, DataStore.WarbandArchetypes) };

    protected override void Save()
    {
        // Both staged values are written before base.Save, so the base save sees the final
        // movement and categories.
        ApplyMovement(Item.Stats, MovementInput);
        // Rebuilds the list from the checked options, in enum order; each category appears once
        // even if the old list repeated it, and with nothing checked the list becomes empty.
        Item.SkillCategories = [.. SkillCategoryOptions.Where(o => o.IsChecked).Select(o => o.Category)];
        base.Save();
    }
}
