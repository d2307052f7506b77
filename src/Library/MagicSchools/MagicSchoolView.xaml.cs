/*
 * Declares a content view with two bindable flags, IsCrud defaulting to true and UseTileLayout
 * defaulting to false, both bound one-way from a parent.
 */
namespace MordheimLedgerApp.Features.Library.MagicSchools;

public partial class MagicSchoolView : ContentView
{
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(MagicSchoolView), true, BindingMode.OneWay);

    public static readonly BindableProperty UseTileLayoutProperty =
        BindableProperty.Create(nameof(UseTileLayout), typeof(bool), typeof(MagicSchoolView), false, BindingMode.OneWay);

    public MagicSchoolView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Wraps the bindable property so values set through bindings and through code share one store.
    /// </summary>
    public bool IsCrud
    {
        get => (bool)GetValue(IsCrudProperty);
        set => SetValue(IsCrudProperty, value);
    }

    public bool UseTileLayout
    {
        get => (bool)GetValue(UseTileLayoutProperty);
        set => SetValue(UseTileLayoutProperty, value);
    }
}
