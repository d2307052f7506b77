namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class CaptivesStepView : ContentView
{
	/// <summary>
	/// Sets no BindingContext, so it inherits the parent's EndOfGamePageViewModel.
	/// </summary>
	public CaptivesStepView()
	{
		InitializeComponent();
	}
}
