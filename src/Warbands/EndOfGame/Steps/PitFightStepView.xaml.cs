using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class PitFightStepView : ContentView
{
	/// <summary>
	/// BindingContext must be inherited from an EndOfGamePageViewModel; the XAML compiles bindings
	/// against it.
	/// </summary>
	public PitFightStepView()
	{
		InitializeComponent();
	}
}
