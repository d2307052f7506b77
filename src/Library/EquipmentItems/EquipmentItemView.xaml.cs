/*
 * Reusable content view with a bindable IsCrud flag, which defaults to true and binds one way from
 * its source.
 */
namespace MordheimLedgerApp.Features.Library.EquipmentItems;

public partial class EquipmentItemView : ContentView
{
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(EquipmentItemView), true, BindingMode.OneWay);

    public EquipmentItemView()
    {
        InitializeComponent();
    }

    public bool IsCrud
    {
        // Reads through the bindable property store, so the getter returns values set by a binding
        // or a style, not just by the setter.
        get => (bool)GetValue(IsCrudProperty);
        set => SetValue(IsCrudProperty, value);
    }
}
