/*
 * Library list of magic schools: the base reads DataStore.MagicSchools, wraps each in a row, and
 * Show replaces the bound list. A school's card is the shared chip card, and Back leaves the page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.MagicSchools.CreateEdit;

namespace MordheimLedgerApp.Features.Library.MagicSchools;

public partial class MagicSchoolViewModel : LibraryListViewModel<MagicSchool, MagicSchoolRow>
{
    [ObservableProperty]
    public partial List<MagicSchoolRow> MagicSchools { get; set; } = [];

    protected override List<MagicSchool> Items => DataStore.MagicSchools;

    protected override MagicSchoolRow CreateRow(MagicSchool item) => new(item);

    /// <summary>
    /// A new list is assigned so the generated property raises its change.
    /// </summary>
    protected override void Show(IEnumerable<MagicSchoolRow> rows) => MagicSchools = [.. rows];

    /// <summary>The school's card: its description and spells.</summary>
    protected override DialogContent<bool> DetailDialog(MagicSchool item) => new ChipDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(MagicSchool item, bool isNew) => new MagicSchoolEditDialog(new(item, isNew));

    [RelayCommand]
    private Task Back() => Shell.Current.GoToAsync("..");
}
