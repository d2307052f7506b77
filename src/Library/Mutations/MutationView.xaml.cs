/*
 * Content view that loads its XAML markup when constructed and exposes one bindable flag, IsCrud,
 * for hosting pages to set.
 */
namespace MordheimLedgerApp.Features.Library.Mutations;

public partial class MutationView : ContentView
{
    /// <summary>
    /// Defaults to true when nothing binds or sets it.
    /// </summary>
    public static readonly BindableProperty IsCrudProperty =
        BindableProperty.Create(
            nameof(IsCrud),
            typeof(bool),
            typeof(MutationView),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay);

    public bool IsCrud
    {
        get => (bool)GetValue(IsCrudProperty);
        set => SetValue(IsCrudProperty, value);
    }

    public MutationView()
    {
        InitializeComponent();
    }
}
