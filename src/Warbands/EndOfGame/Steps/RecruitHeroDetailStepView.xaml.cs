/*
 * Code-behind view whose only work is loading its XAML markup.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class RecruitHeroDetailStepView : ContentView
{
    public RecruitHeroDetailStepView()
    {
        // Skipping this call leaves the view empty.
        this.InitializeComponent();
    }
}
