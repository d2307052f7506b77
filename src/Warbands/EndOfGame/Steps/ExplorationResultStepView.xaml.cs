using MordheimLedgerApp.Core.Models.Warbands;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : ContentView
{
	/// <summary>
	/// Visual layout and bindings live in the paired XAML file.
	/// </summary>
	public ExplorationResultStepView()
	{
		// Builds the XAML-declared tree; must run before named elements are used.
		InitializeComponent();
	}
}
