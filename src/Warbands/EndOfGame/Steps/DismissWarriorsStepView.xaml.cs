/*
 * Code-behind for a content view whose only work is building its XAML-declared layout when
 * constructed.
 */
#nullable enable
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Resources.Icons;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class DismissWarriorsStepView : ContentView
{
    public DismissWarriorsStepView()
    {
        // Without this call the controls declared in the paired XAML markup are never created.
        InitializeComponent();
    }
}
