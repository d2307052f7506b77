/*
 * Content view whose XAML markup is compiled at build time and loaded on construction.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RecruitHenchmenCountStepView : ContentView
{
    public RecruitHenchmenCountStepView()
    {
        // Builds the child controls declared in XAML; they don't exist before this call.
        InitializeComponent();
    }
}
