/*
 * Content view with a bindable IsCrud flag that defaults to true and is stored in the bindable
 * property system, not a field.
 */
namespace MordheimLedgerApp.Features.Library.DramatisPersonae;

public partial class DramatisPersonaView : ContentView
{
    /// <summary>
    /// Because the default mode is TwoWay, changes made on the view flow back to the bound source.
    /// </summary>
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(DramatisPersonaView), true, BindingMode.TwoWay);

    public DramatisPersonaView()
    {
        InitializeComponent();
    }

    public bool IsCrud
    {
        get => (bool)GetValue(IsCrudProperty);
        set => SetValue(IsCrudProperty, value);
    }
}
