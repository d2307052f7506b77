/*
 * Code-behind for a view whose layout comes from XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using MordheimLedgerApp.Extensions;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ResultStepView : ContentView
{
	public ResultStepView()
	{
		InitializeComponent();
	}
}
