/*
 * Code-behind for a XAML content view that adds no behavior beyond loading its markup.
 */
using MordheimLedgerApp.Core.Extensions;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class RareItemPurchaseStepView : ContentView
{
	public RareItemPurchaseStepView()
	{
		InitializeComponent();
	}
}
