/*
 * Code-behind for a MAUI content view that only loads its XAML layout.
 */
using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class EquipmentReallocationStepView : ContentView
{
    public EquipmentReallocationStepView()
    {
        // Builds the XAML-declared controls; skipping it leaves the view empty.
        InitializeComponent();
    }
}
