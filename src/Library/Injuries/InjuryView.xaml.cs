/*
 * Declares a XAML-backed content view that exposes a bindable IsCrud flag, which defaults to true.
 */
namespace MordheimLedgerApp.Features.Library.Injuries;

public partial class InjuryView : ContentView
{
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(InjuryView), true, BindingMode.OneWay);

    public InjuryView()
    {
        // Builds the child elements declared in the paired XAML markup.
        InitializeComponent();
    }

    public bool IsCrud
    {
        get => (bool)GetValue(IsCrudProperty);
        set => SetValue(IsCrudProperty, value);
    }
}
