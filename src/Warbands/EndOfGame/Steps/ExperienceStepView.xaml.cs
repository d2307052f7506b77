using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExperienceStepView : ContentView
{
	public ExperienceStepView()
	{
		this.InitializeComponent();
	}
}
