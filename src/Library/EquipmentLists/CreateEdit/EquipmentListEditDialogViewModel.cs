/*
 * Two-tab edit dialog for an equipment list: IsGeneralTab holds the active tab and IsItemsTab is
 * its negation. The items are an EntryList over the list's own Items and DataStore.EquipmentItems,
 * and its commands are exposed under the dialog's names.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.EquipmentLists.CreateEdit;

/// <summary>Edits an equipment list (a copy, or a new one): its name, and its items picked from the library.</summary>
public partial class EquipmentListEditDialogViewModel(EquipmentList item, bool isNew) : LibraryEditDialogViewModel<EquipmentList>(item, isNew)
{
    /// <summary>
    /// IsItemsTab is computed, so its change is raised together with IsGeneralTab's.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsItemsTab))]
    public partial bool IsGeneralTab { get; set; } = true;

    public bool IsItemsTab => !IsGeneralTab;

    /// <summary>
    /// Entries are picked from the library's equipment and land in the list's own Items.
    /// </summary>
    public EntryList<EquipmentItem> Items { get; } = new(item.Items, DataStore.EquipmentItems);
    public ICommand ShowItemDetailCommand => Items.OpenCommand;
    public ICommand AddItemCommand => Items.PickCommand;
    public ICommand RemoveItemCommand => Items.DropCommand;

    [RelayCommand]
    private void ShowGeneralTab() => IsGeneralTab = true;

    [RelayCommand]
    private void ShowItemsTab() => IsGeneralTab = false;
}
