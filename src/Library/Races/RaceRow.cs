/*
 * Wraps one library race as a list row whose selection state can be bound in the UI.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Races;

public partial class RaceRow(Race item) : ObservableObject, ILibraryRow<Race>
{
    public Race Item { get; } = item;

    /// <summary>
    /// The MVVM Toolkit generates an IsSelected property from this field that raises change
    /// notifications.
    /// </summary>
    [ObservableProperty] private bool isSelected;
}
