/*
 * XAML content view exposing a bindable IsCrud flag, which defaults to true.
 */
namespace MordheimLedgerApp.Features.Library.HiredSwords
{
    public partial class HiredSwordView : ContentView
    {
        /// <summary>
        /// Two-way mode lets changes made inside the view flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty IsCrudProperty =
            BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(HiredSwordView), true, BindingMode.TwoWay);

        public bool IsCrud
        {
            get => (bool)GetValue(IsCrudProperty);
            set => SetValue(IsCrudProperty, value);
        }

        public HiredSwordView()
        {
            InitializeComponent();
        }
    }
}
