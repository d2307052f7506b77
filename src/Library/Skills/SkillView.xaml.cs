namespace MordheimLedgerApp.Features.Library.Skills;

public partial class SkillView : Microsoft.Maui.Controls.ContentView
{
	public SkillView()
	{
		InitializeComponent();
	}
	
	/// <summary>
	/// Defaults to true, so the add, rename and delete bar shows unless a host sets false to get
	/// confirm and cancel instead.
	/// </summary>
	public static readonly global::Microsoft.Maui.Controls.BindableProperty IsCrudProperty = global::Microsoft.Maui.Controls.BindableProperty.Create("IsCrud", typeof(bool), typeof(SkillView), defaultValue: true);
	
	public bool IsCrud
	{
		get => (bool)GetValue(IsCrudProperty);
		set => SetValue(IsCrudProperty, value);
	}
}
