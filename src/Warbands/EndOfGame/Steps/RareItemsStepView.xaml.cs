/*
 * Code-behind for a MAUI content view whose XAML is parsed at runtime, as build-time compilation
 * is skipped.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class RareItemsStepView : ContentView
    {
        public RareItemsStepView()
        {
            // Builds the controls from the XAML; named elements are null until this runs.
            InitializeComponent();
        }
	}
}
