namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps
{

/// <summary>Step — choosing how many Heroes to recruit onto the roster.</summary>
public partial class RecruitHeroesCountStepView : global::Microsoft.Maui.Controls.ContentView
{
    /// <summary>
    /// The view has no binding context of its own; it reads the page's EndOfGamePageViewModel.
    /// </summary>
    public RecruitHeroesCountStepView()
    {
        InitializeComponent();
    }
}
}
