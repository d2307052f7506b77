/*
 * Pairs a fixed WarriorArchetype with a bindable selection flag for list rows.
 */
namespace MordheimLedgerApp.Features.Library.WarriorArchetypes;

using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models.Library;

/// <summary>
/// Selectable row wrapper.
/// </summary>
public partial class WarriorArchetypeRow : ObservableObject
{
    /// <summary>
    /// The toolkit generates an IsSelected property that raises change notifications.
    /// </summary>
    [ObservableProperty]
    private bool isSelected;

    public WarriorArchetype Item { get; }

    public WarriorArchetypeRow(WarriorArchetype item)
    {
        this.Item = item;
    }
}
