/*
 * Code-behind view whose constructor does nothing beyond loading its build-time compiled XAML
 * layout.
 */
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ScenarioRewardsStepView : ContentView
{
    public ScenarioRewardsStepView()
    {
        InitializeComponent();
    }
}
