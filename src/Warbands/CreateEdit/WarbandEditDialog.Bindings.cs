/*
 * Builds MAUI typed bindings from lambdas for the warband edit dialog, so views can bind without
 * string property paths. Each method returns a binding whose source is whatever BindingContext the
 * target element has. Some bindings read the dialog view model, while others read a recruit row or
 * a henchman group draft, which are probably the item contexts of templated lists. Several methods
 * bind the same path, so more than one element can each get its own binding.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : DialogContent<bool>
{
    /// <summary>
    /// The lambda's parameter type fixes the expected source, so this binding is only useful where
    /// the BindingContext is a WarbandEditDialogViewModel.
    /// </summary>
    internal static BindingBase RecruitedRowsBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.RecruitedRows);

    /// <summary>
    /// The converter turns the boolean IsHero flag into the target's value type; this is why it is
    /// supplied by the caller instead of fixed here.
    /// </summary>
    internal static BindingBase IsHeroBinding(IValueConverter converter) =>
        BindingBase.Create(static (WarriorRecruitRow row) => row.IsHero, converter: converter);

    internal static BindingBase HenchmanGroupDraftsBinding() =>
        BindingBase.Create(static (WarriorRecruitRow row) => row.HenchmanGroupDrafts);

    internal static BindingBase HenchmanGroupNameBinding() =>
        BindingBase.Create(static (HenchmanGroupDraft draft) => draft.Name);

    internal static BindingBase HenchmanEquipmentSummaryBinding() =>
        BindingBase.Create(static (HenchmanGroupDraft draft) => draft.EquipmentSummary);

    /// <summary>
    /// Same path as the parameterless overload; the added converter lets one summary drive a
    /// non-text property, such as visibility.
    /// </summary>
    internal static BindingBase HenchmanEquipmentSummaryBinding(IValueConverter converter) =>
        BindingBase.Create(static (HenchmanGroupDraft draft) => draft.EquipmentSummary, converter: converter);

    /// <summary>
    /// The format is applied to Count, so a format of "x{0}" with a Count of 3 displays "x3".
    /// </summary>
    internal static BindingBase HenchmanCountBinding(string stringFormat) =>
        BindingBase.Create(static (HenchmanGroupDraft draft) => draft.Count, stringFormat: stringFormat);

    internal static BindingBase NamesErrorBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.NamesError);

    internal static BindingBase NamesErrorBinding(IValueConverter converter) =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.NamesError, converter: converter);

    internal static BindingBase IsMercenariesTabBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.IsMercenariesTab);

    /// <summary>
    /// Reads IsLoading through the nested Loading object, so the path has two steps.
    /// </summary>
    internal static BindingBase MercenariesLoadingBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.Loading.IsLoading);

    /// <summary>
    /// Same path as MercenariesLoadingBinding, kept as its own method for the indicator element.
    /// </summary>
    internal static BindingBase MercenariesLoadingIndicatorBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.Loading.IsLoading);

    internal static BindingBase RemainingTreasuryDisplayBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.RemainingTreasuryDisplay);

    internal static BindingBase MercenaryRowsBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.RecruitedHiredSwordRows);

    internal static BindingBase ShowHiredSwordDetailCommandBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.ShowHiredSwordDetailCommand);

    internal static BindingBase AddHiredSwordCommandBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.AddHiredSwordCommand);

    internal static BindingBase RemoveHiredSwordCommandBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.RemoveHiredSwordCommand);

    internal static BindingBase IsHiredSwordNamesTabBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.IsHiredSwordNamesTab);

    /// <summary>
    /// The hired sword names tab reads the same Loading state as the mercenaries tab.
    /// </summary>
    internal static BindingBase HiredSwordNamesLoadingBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.Loading.IsLoading);

    internal static BindingBase HiredSwordNamesLoadingIndicatorBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.Loading.IsLoading);

    /// <summary>
    /// Same collection as MercenaryRowsBinding, so both tabs show the same recruited hired sword
    /// rows.
    /// </summary>
    internal static BindingBase HiredSwordNamesRowsBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.RecruitedHiredSwordRows);

    /// <summary>
    /// Source is a single HiredSwordRecruitRow, the item context inside the names list.
    /// </summary>
    internal static BindingBase HiredSwordNameBinding() =>
        BindingBase.Create(static (HiredSwordRecruitRow row) => row.Name);

    internal static BindingBase HiredSwordNamesErrorBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.HiredSwordNamesError);

    internal static BindingBase HiredSwordNamesErrorBinding(IValueConverter converter) =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.HiredSwordNamesError, converter: converter);

    /// <summary>
    /// Like the other tab flags, this is a plain boolean, with no converter.
    /// </summary>
    internal static BindingBase IsRecapTabBinding() =>
        BindingBase.Create(static (WarbandEditDialogViewModel vm) => vm.IsRecapTab);
}
