/*
 * Edit dialog for a dramatis persona. Each list on the item is wrapped in an EntryList paired with
 * the matching DataStore catalogue, and the dialog's add, show and remove commands are that list's
 * Pick, Open and Drop commands. The fee kind goes through localized labels and is written to Item
 * as soon as it is chosen. Movement is kept as text and reaches Item.Stats only in Save, before
 * the base save runs. The warband restriction is edited by an embedded view with its own editor.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae.CreateEdit;

public partial class DramatisPersonaEditDialogViewModel(DramatisPersona item, bool isNew) : LibraryEditDialogViewModel<DramatisPersona>(item, isNew)
{
    /// <summary>
    /// One label per FeeKind value; the setter below maps a chosen label back to its enum value.
    /// </summary>
    public List<string> FeeKindOptions { get; } = Labels<FeeKind>();

    public string SelectedFeeKindLabel
    {
        get => Label(Item.FeeKind);
        // Writes Item.FeeKind at once, unlike movement, which waits for Save.
        set => Item.FeeKind = Parse<FeeKind>(value);
    }

    /// <summary>
    /// Starts from the item's current movement text; typing here leaves Item.Stats untouched until
    /// Save parses it.
    /// </summary>
    [ObservableProperty]
    public partial string? MovementInput { get; set; } = item.MovementDisplay;

    /// <summary>
    /// The first argument is the item's own list, the second the catalogue that entries are picked
    /// from; the three commands below only expose this list's commands under dialog names.
    /// </summary>
    public EntryList<EquipmentItem> AlternativePaymentItems { get; } = new(item.AlternativePaymentItems, DataStore.EquipmentItems);
    public ICommand ShowAlternativePaymentItemDetailCommand => AlternativePaymentItems.OpenCommand;
    public ICommand AddAlternativePaymentItemCommand => AlternativePaymentItems.PickCommand;
    public ICommand RemoveAlternativePaymentItemCommand => AlternativePaymentItems.DropCommand;

    public EntryList<Skill> Skills { get; } = new(item.Skills, DataStore.Skills);
    public ICommand AddSkillCommand => Skills.PickCommand;
    public ICommand ShowSkillDetailCommand => Skills.OpenCommand;
    public ICommand RemoveSkillCommand => Skills.DropCommand;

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

    /// <summary>
    /// The view is created here with an editor over item.RestrictedWarbands and
    /// DataStore.WarbandArchetypes; the dialog only hosts it.
    /// </summary>
    public View WarbandRestriction { get; } = new WarbandRestrictionEditorView { Editor = new(item.RestrictedWarbands, DataStore.WarbandArchetypes) };

    protected override void Save()
    {
        // Movement must be applied before base.Save, so whatever the base save does with Item
        // already sees the parsed stats; in the other order the typed movement would be missing.
        ApplyMovement(Item.Stats, MovementInput);
        base.Save();
    }
}
