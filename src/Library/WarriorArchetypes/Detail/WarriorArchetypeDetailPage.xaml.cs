/*
 * Shows a warrior archetype's detail, with the injected view model as its binding context.
 */
namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.Detail;

public partial class WarriorArchetypeDetailPage : ContentPage
{
	public WarriorArchetypeDetailPage(WarriorArchetypeDetailViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
	}
}
