/*
 * Code-behind for a MAUI view whose whole layout is declared in its XAML.
 */
using Microsoft.Maui.Controls;
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Extensions;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class RecruitVeteranTopUpStepView : ContentView
{
	public RecruitVeteranTopUpStepView()
	{
		// Loads the XAML layout; named elements are unset before this call.
		InitializeComponent();
	}
}
