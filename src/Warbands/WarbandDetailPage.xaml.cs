/*
 * Sets up the warband detail page: the view model becomes the binding context, its popup and
 * dialog requests go to page handlers, and the roster and history sections are built in code. The
 * built layout is then split, with its fourth child moving to HistorySection and the rest staying
 * in RosterSections. Static factories return a new Binding on each call, for roster rows and for
 * equipment entries.
 */
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.Detail;

namespace MordheimLedgerApp.Features.Warbands;

public partial class WarbandDetailPage : ContentPage
{
	public WarbandDetailPage(WarbandDetailViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
		viewModel.DismissPopupRequested += OnDismissPopupRequested;
		viewModel.OpenDialogRequested += OnOpenDialogRequestedAsync;
		// Index 0 puts the loading indicator before anything already in Header.
		Header.Insert(0, CreateLoadingIndicator());
		// The history goes under the History switch, outside the roster it hides; its entries use the history card.
		var sections = (Layout)BuildRosterAndHistorySections((DataTemplate)Resources["WarriorCardTemplate"]);
		// Index 3 must hold the history, and the casts throw if the built layout has another
		// shape.
		var history = (Layout)sections[3];
		// The history is taken out so that it sits only under HistorySection, and the children
		// after it shift down one index.
		sections.Remove(history);
		// Its second child gets a code-built item template whose factory comes from a fd holding
		// this page.
		BindableLayout.SetItemTemplate((BindableObject)history[1], new DataTemplate(new fd(this).eoe));
		RosterSections.Content = sections;
		HistorySection.Content = history;
	}

	/// <summary>The history card reads the styles of the page it serves.</summary>
	private sealed partial class fd(WarbandDetailPage page)
	{
		/// <summary>
		/// Keeps the page so the nested class can reach it.
		/// </summary>
		private readonly WarbandDetailPage eoc = page;
	}

	// Roster row bindings (source: WarriorRow)

	internal static BindingBase WarriorNameBinding() => new Binding("Warrior.Name");

	internal static BindingBase HeadCountDisplayBinding() => new Binding("HeadCountDisplay", BindingMode.OneWay);

	internal static BindingBase IsSickBinding() => new Binding("IsSick", BindingMode.OneWay);

	internal static BindingBase SickChipTextBinding() => new Binding("SickChipText", BindingMode.OneWay);

	internal static BindingBase RoleNameBinding() => new Binding("RoleName", BindingMode.OneWay);

	internal static BindingBase IsEditableBinding() => new Binding("IsEditable", BindingMode.OneWay);

	/// <summary>
	/// The path "." binds the WarriorRow itself rather than one of its properties.
	/// </summary>
	internal static BindingBase RowSelfBinding() => new Binding(".", BindingMode.OneWay);

	internal static BindingBase CanToggleHostileBinding() => new Binding("CanToggleHostile", BindingMode.OneWay);

	/// <summary>
	/// No mode is given, so the target property's default mode applies, which can let the view
	/// write the value back to the row.
	/// </summary>
	internal static BindingBase IsHostileThisBattleBinding() => new Binding("IsHostileThisBattle");

	internal static BindingBase HostileToggleLabelBinding() => new Binding("HostileToggleLabel", BindingMode.OneWay);

	internal static BindingBase PairHireFeeDisplayBinding() => new Binding("PairHireFeeDisplay", BindingMode.OneWay);

	internal static BindingBase WarriorBinding() => new Binding("Warrior", BindingMode.OneWay);

	/// <summary>
	/// This is a two-step path, so the view follows Warrior and then its MovementDisplay.
	/// </summary>
	internal static BindingBase MovementDisplayBinding() => new Binding("Warrior.MovementDisplay", BindingMode.OneWay);

	internal static BindingBase SpecialRulesBinding() => new Binding("SpecialRules", BindingMode.OneWay);

	internal static BindingBase InjuryChipsBinding() => new Binding("InjuryChips", BindingMode.OneWay);

	internal static BindingBase HatredChipsBinding() => new Binding("HatredChips", BindingMode.OneWay);

	internal static BindingBase MagicSchoolsBinding() => new Binding("MagicSchools", BindingMode.OneWay);

	internal static BindingBase SpellsBinding() => new Binding("Spells", BindingMode.OneWay);

	internal static BindingBase MutationsBinding() => new Binding("Mutations", BindingMode.OneWay);

	internal static BindingBase AnimalBinding() => new Binding("Animal", BindingMode.OneWay);

	internal static BindingBase HasEquipmentBinding() => new Binding("HasEquipment", BindingMode.OneWay);

	internal static BindingBase EquipmentBinding() => new Binding("Equipment", BindingMode.OneWay);

	internal static BindingBase HasSkillsBinding() => new Binding("HasSkills", BindingMode.OneWay);

	// Equipment entry bindings (source: WarriorEquipment)

	internal static BindingBase EquipmentSelfBinding() => new Binding(".", BindingMode.OneWay);

	/// <summary>
	/// The caller supplies the converter, and with no mode given the binding uses the target's
	/// default mode.
	/// </summary>
	internal static BindingBase EquipmentCategoryBinding(IValueConverter converter) => new Binding("Item.Category", converter: converter);
}
