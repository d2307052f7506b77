/*
 * Builds the page's activity spinner, which spins and shows only while the view model's loading
 * flag is set.
 */
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Domain;

namespace MordheimLedgerApp.Features.Warbands;

/// <summary>
/// Warband detail screen.
/// </summary>
public partial class WarbandDetailPage : ContentPage
{
    private static ActivityIndicator CreateLoadingIndicator()
    {
        var indicator = new ActivityIndicator();
        indicator.SetBinding(ActivityIndicator.IsRunningProperty, static (WarbandDetailViewModel source) => source.Loading.IsLoading);
        // Visibility is bound to the same flag, so the spinner is hidden rather than left idle
        // once loading ends.
        indicator.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel source) => source.Loading.IsLoading);
        return indicator;
    }
}
