using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

/// <summary>
/// End-of-game wizard step for assigning equipment to recruited henchmen groups.
/// </summary>
public partial class RecruitHenchmenEquipmentStepView : ContentView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RecruitHenchmenEquipmentStepView"/> class.
    /// </summary>
    public RecruitHenchmenEquipmentStepView()
    {
        // Builds the XAML tree; no BindingContext is set here, so the parent must supply an
        // EndOfGamePageViewModel for the compiled bindings.
        InitializeComponent();
    }
}
