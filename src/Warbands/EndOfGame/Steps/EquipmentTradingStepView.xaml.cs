/*
 * Code-behind for a XAML content view with no logic beyond building its layout.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class EquipmentTradingStepView : ContentView
{
    public EquipmentTradingStepView()
    {
        // Must run first so that controls declared in the XAML exist.
        InitializeComponent();
    }
}
