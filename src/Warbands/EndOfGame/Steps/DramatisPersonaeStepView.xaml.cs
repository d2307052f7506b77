/*
 * A MAUI content view whose layout is declared in XAML and compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DramatisPersonaeStepView : ContentView
{
	public DramatisPersonaeStepView()
	{
		// Builds the controls declared in the paired XAML.
		InitializeComponent();
	}
}
