/*
 * Edit dialog for an equipment item with two tabs driven by one bool: IsGeneralTab is stored and
 * IsRulesTab is its negation. The category is chosen by label and written straight to Item, and
 * each change re-raises IsAnimalCategory. Special rules are an EntryList over
 * DataStore.SpecialRules, and the warband restriction is an embedded editor view.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models.Library;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.EquipmentItems.CreateEdit;

public partial class EquipmentItemEditDialogViewModel(EquipmentItem item, bool isNew) : LibraryEditDialogViewModel<EquipmentItem>(item, isNew)
{
    /// <summary>
    /// IsRulesTab is computed, so this attribute makes its change fire together with
    /// IsGeneralTab's; without it, bindings to the rules tab would go stale.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsRulesTab))]
    public partial bool IsGeneralTab { get; set; } = true;

    public bool IsRulesTab => !IsGeneralTab;

    public List<string> CategoryOptions { get; } = Labels<EquipmentCategory>();

    public string SelectedCategoryLabel
    {
        get => Label(Item.Category);
        set
        {
            Item.Category = Parse<EquipmentCategory>(value);
            // IsAnimalCategory is read from Item.Category, which raises nothing here, so the
            // change has to be announced by hand after the parse.
            OnPropertyChanged(nameof(IsAnimalCategory));
        }
    }

    public bool IsAnimalCategory => Item.Category == EquipmentCategory.Animal;

    public View WarbandRestriction { get; } = new WarbandRestrictionEditorView { Editor = new(item.RestrictedWarbands, DataStore.WarbandArchetypes) };

    public EntryList<SpecialRule> SpecialRules { get; } = new(item.SpecialRules, DataStore.SpecialRules);
    public ICommand AddSpecialRuleCommand => SpecialRules.PickCommand;
    public ICommand RemoveSpecialRuleCommand => SpecialRules.DropCommand;

    [RelayCommand]
    private void ShowGeneralTab() => IsGeneralTab = true;

    [RelayCommand]
    private void ShowRulesTab() => IsGeneralTab = false;
}
