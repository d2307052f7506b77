/*
 * A XAML-built content view with one bindable boolean, IsCrud, that parent pages can set through
 * data bindings.
 */
namespace MordheimLedgerApp.Features.Library.WarbandArchetypes;

public partial class WarbandArchetypeView : ContentView
{
    /// <summary>
    /// Reads true until set; OneWay lets a bound source update it but never writes changes back.
    /// </summary>
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(
            nameof(IsCrud),
            typeof(bool),
            typeof(WarbandArchetypeView),
            true,
            BindingMode.OneWay);

    public WarbandArchetypeView()
    {
        InitializeComponent();
    }

    public bool IsCrud
    {
        get => (bool)GetValue(IsCrudProperty);
        set => SetValue(IsCrudProperty, value);
    }
}
