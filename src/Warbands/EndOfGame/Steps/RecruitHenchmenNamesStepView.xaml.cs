using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

/// <summary>
/// Recruit Henchmen step: per-henchman name fields grouped by model, with
/// the chosen equipment listed for reference.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RecruitHenchmenNamesStepView : ContentView
{
    public RecruitHenchmenNamesStepView()
    {
        // Compiled bindings assume the inherited BindingContext is an EndOfGamePageViewModel;
        // other contexts leave the fields blank.
        InitializeComponent();
    }
}
