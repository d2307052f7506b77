namespace MordheimLedgerApp.Extensions;

/// <summary>
/// BindContext marks a page whose view model is its binding context from the start (the warband
/// page); the page refreshes that view model itself, so the flag adds no behaviour.
/// </summary>
public static class RefreshHandler
{
    public static readonly BindableProperty BindContextProperty =
        BindableProperty.CreateAttached("BindContext", typeof(bool), typeof(RefreshHandler), false);

    public static bool GetBindContext(BindableObject view) => (bool)view.GetValue(BindContextProperty);

    public static void SetBindContext(BindableObject view, bool value) => view.SetValue(BindContextProperty, value);
}
