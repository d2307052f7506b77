using MordheimLedgerApp.Core.Interfaces;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using MordheimLedgerApp.Features.Library.WarriorArchetypes;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.Detail;
using WarriorArchetype = MordheimLedgerApp.Core.Models.Library.WarriorArchetype;
using MordheimLedgerApp.Features.Library.Skills;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.Detail;

public partial class WarriorArchetypeDetailPage : ContentPage
{
	/// <summary>
	/// The binding context is fixed for the page's lifetime; navigating to another archetype needs
	/// a new page or a view model that reloads.
	/// </summary>
	public WarriorArchetypeDetailPage(WarriorArchetypeDetailViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
	}
}
