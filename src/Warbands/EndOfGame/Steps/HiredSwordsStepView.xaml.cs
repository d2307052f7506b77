/*
 * Code-behind whose only work is loading the view's XAML-declared layout when constructed.
 */
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class HiredSwordsStepView : ContentView
{
    public HiredSwordsStepView()
    {
        InitializeComponent();
    }
}
