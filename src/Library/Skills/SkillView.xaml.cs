/*
 * Reusable content view that loads its XAML layout when constructed and exposes an IsCrud flag
 * that can be bound.
 */
namespace MordheimLedgerApp.Features.Library.Skills;

public partial class SkillView : ContentView
{
	public SkillView()
	{
		InitializeComponent();
	}
	
	/// <summary>
	/// Defaults to true, so the flag stays on unless a binding or setter changes it.
	/// </summary>
	public static readonly BindableProperty IsCrudProperty = BindableProperty.Create(nameof(IsCrud), typeof(bool), typeof(SkillView), defaultValue: true);
	
	public bool IsCrud
	{
		get => (bool)GetValue(IsCrudProperty);
		set => SetValue(IsCrudProperty, value);
	}
}
