/*
 * Code-behind of the roll entry view defined in XAML. It exposes a bindable Entry property with no
 * change handler.
 */
namespace MordheimLedgerApp.Components.AdvanceRollEntry;

public partial class AdvanceRollEntryView : ContentView
{
	public static readonly BindableProperty EntryProperty = BindableProperty.Create(nameof(Entry), typeof(object), typeof(AdvanceRollEntryView));

	public object Entry
	{
		get => GetValue(EntryProperty);
		set => SetValue(EntryProperty, value);
	}

	public AdvanceRollEntryView()
	{
		InitializeComponent();
	}
}
