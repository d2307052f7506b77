/*
 * A MAUI content view with no logic beyond loading its compiled XAML layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AvailableVeteransStepView : ContentView
{
	public AvailableVeteransStepView()
	{
		// Named XAML elements are null until this call creates them.
		InitializeComponent();
	}
}
