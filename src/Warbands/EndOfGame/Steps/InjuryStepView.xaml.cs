#pragma warning disable

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

/// <summary>
/// Injury step of the end-of-game wizard. Renders the current figure's injury roll
/// (typed in or rolled by the app), followed by the optional sub-rolls that consult it:
/// multiple injuries, Deep Wound, Captured with the ransom checkbox, Hatred, the injury
/// branch roll with its special rules, and per-figure injury rolls for non-heroes.
/// </summary>
public partial class InjuryStepView : ContentView
{
    public InjuryStepView()
    {
        // No BindingContext is set here, so it is inherited from the host page, which must supply
        // an EndOfGamePageViewModel for the compiled bindings.
        InitializeComponent();
    }
}
