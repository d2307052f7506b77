/*
 * Declares a special-rule content view that exposes one bindable IsCrud flag.
 */
namespace MordheimLedgerApp.Features.Library.SpecialRules;

public partial class SpecialRuleView : ContentView
{
    /// <summary>
    /// Defaults to true; one-way binding means the view never writes IsCrud back to its source.
    /// </summary>
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(SpecialRuleView), defaultValue: true, defaultBindingMode: BindingMode.OneWay);
    public bool IsCrud { get => (bool)GetValue(IsCrudProperty); set => SetValue(IsCrudProperty, value); }
    public SpecialRuleView()
    {
        InitializeComponent();
    }
}
