using Microsoft.Maui.Devices;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : ContentView
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ExplorationResultStepView"/> class.
	/// </summary>
	public ExplorationResultStepView()
	{
		// Loads the XAML-declared layout; named child elements stay null until this runs.
		this.InitializeComponent();
	}
}
