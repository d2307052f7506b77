/*
 * Library list of dramatis personae. The base list view model reads Items, wraps each persona with
 * CreateRow, and hands rows to Show, which replaces the bound list. The detail card depends on
 * whether the persona has profiles. Details is public static, so it can open the same card without
 * a list instance.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.DramatisPersonae.CreateEdit;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae;

public partial class DramatisPersonaViewModel : LibraryListViewModel<DramatisPersona, DramatisPersonaRow>
{
    [ObservableProperty]
    public partial List<DramatisPersonaRow> DramatisPersonaRows { get; set; } = [];

    protected override List<DramatisPersona> Items => DataStore.DramatisPersonae;

    protected override DramatisPersonaRow CreateRow(DramatisPersona item) => new(item);

    /// <summary>
    /// Assigns a new list rather than changing the old one; the generated property raises its
    /// change only on assignment.
    /// </summary>
    protected override void Show(IEnumerable<DramatisPersonaRow> rows) => DramatisPersonaRows = [.. rows];

    protected override DialogContent<bool> DetailDialog(DramatisPersona item) => Details(item);

    protected override DialogContent<bool> EditDialog(DramatisPersona item, bool isNew) => new DramatisPersonaEditDialog(new(item, isNew));

    /// <summary>A pair's card lists its profiles; a single persona's card shows its own.</summary>
    public static DialogContent<bool> Details(DramatisPersona item) =>
        item.Profiles.Count > 0 ? new DramatisPersonaPairDetailDialog(new(item)) : new DramatisPersonaDetailDialog(new(item));
}

public class DramatisPersonaRow(DramatisPersona item) : LibraryRow<DramatisPersona>(item)
{
    public string DisplayName => Item.Name;

    /// <summary>
    /// HireOnly shows Gold(HireCost) and UpkeepOnly shows Gold(Upkeep); any other kind shows both.
    /// For example, hire 50 and upkeep 20 give "50 + " followed by Gold(20), so only the upkeep
    /// goes through Gold.
    /// </summary>
    public string FeeDisplay => Item.FeeKind switch
    {
        FeeKind.HireOnly => Gold(Item.HireCost),
        FeeKind.UpkeepOnly => Gold(Item.Upkeep),
        _ => $"{Item.HireCost} + {Gold(Item.Upkeep)}",
    };
}
