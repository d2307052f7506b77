namespace MordheimLedgerApp.Components.AdvanceRollEntry;

public partial class AdvanceRollEntryView : global::Microsoft.Maui.Controls.ContentView
{
	public static readonly global::Microsoft.Maui.Controls.BindableProperty EntryProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("Entry", typeof(object), typeof(global::MordheimLedgerApp.Components.AdvanceRollEntry.AdvanceRollEntryView), null, global::Microsoft.Maui.Controls.BindingMode.OneWay, null, null, null, null, null);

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
