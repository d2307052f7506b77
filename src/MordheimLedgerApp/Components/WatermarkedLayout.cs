namespace MordheimLedgerApp.Components;

/// <summary>Lays its content over the app's background colour, the surface the app's pages share.</summary>
public class WatermarkedLayout : ContentView
{
    public WatermarkedLayout() => SetDynamicResource(BackgroundColorProperty, "AppBackground");
}
