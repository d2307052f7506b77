/*
 * Builds the exploration-result step in code around the view's XAML content. The constructor takes
 * the two partial-class layouts from CreateExplorationResultLayout and BuildExplorationResultItems
 * and attaches visibility and text bindings to their children by position. It then puts
 * BuildOutcome, those layouts, BuildAmounts and the outcome-choice list ahead of the XAML
 * children, and the experience-and-grants section after them. Path and lambda bindings resolve
 * against the binding context the view inherits, which the lambdas type as EndOfGamePageViewModel.
 */
using MordheimLedgerApp.Core.Models.Warbands;
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Localization;
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : ContentView
{
	public ExplorationResultStepView()
	{
		InitializeComponent();
		// The code-built sections go round the XAML skeleton: the result, its test, double and
		// checks, its finds, its amounts and the items its checks give, then the shared-out
		// experience and the grants.
		var root = (VerticalStackLayout)Content;
		var result = (Layout)CreateExplorationResultLayout();
		// Only the first two children of the result layout follow HasBonusStatTest; any later
		// children keep their own visibility.
		foreach (var view in result.Children.Take(2).Cast<View>())
			view.SetBinding(IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.HasBonusStatTest);
		var items = (Layout)BuildExplorationResultItems();
		((View)items[0]).SetBinding(IsVisibleProperty, new Binding(nameof(EndOfGamePageViewModel.BonusStatTestItem), converter: new IsNotNullConverter()));
		// Items are addressed by index, so reordering the items layout breaks these casts and the
		// ones below.
		foreach (var (card, path) in new[] { ((Border)items[0], "BonusStatTestItem"), ((Border)items[1], "ResolvedArtefactItem") })
		{
			var name = new Label { VerticalOptions = LayoutOptions.Center };
			name.SetBinding(Label.TextProperty, $"{path}.Name");
			// The old content is read into the new row before Content is reassigned, so the card
			// shows it followed by the name label.
			card.Content = new HorizontalStackLayout { Spacing = 8, Children = { card.Content, name } };
		}
		((Entry)((Layout)items[3])[1]).SetBinding(Entry.PlaceholderProperty, "ResolvedExplorationOutcome.Quantity");
		var henchman = new Label();
		henchman.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.ResolvedFreeHenchman?.Name);
		((Border)items[2]).Content = henchman;
		((View)items[3]).SetBinding(IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.HasExplorationItem);
		var choices = new VerticalStackLayout();
		choices.SetBinding(BindableLayout.ItemsSourceProperty, static (EndOfGamePageViewModel vm) => vm.IndependentOutcomeEntries);
		BindableLayout.SetItemTemplate(choices, (DataTemplate)Resources["MultiChoiceResultRowTemplate"]);
		View[] sections = [BuildOutcome(), result, items, BuildAmounts(), choices];
		// Inserting at index i keeps the five sections in array order, all ahead of the XAML
		// children, which shift to start at index 5.
		for (var i = 0; i < sections.Length; i++)
			root.Insert(i, sections[i]);
		// Add appends after the XAML children, so this section comes last.
		root.Add(BuildExperienceAndGrantsSection());
	}

	/// <summary>The result's name and text.</summary>
	private static View BuildOutcome()
	{
		var name = new Label { FontAttributes = FontAttributes.Bold };
		name.SetBinding(Label.TextProperty, "Name");
		var description = new Label();
		description.SetBinding(Label.TextProperty, "Description");
		var outcome = new VerticalStackLayout { Children = { name, description } };
		// Setting BindingContext here makes the Name and Description paths resolve against the
		// resolved outcome rather than the page's context.
		outcome.SetBinding(BindingContextProperty, ResolvedExplorationOutcomeBinding(new BindingExtension()));
		return outcome;
	}

	/// <summary>The amounts of the result, typed or rolled: its gold, its artefact, the experience it shares out.</summary>
	private static View BuildAmounts()
	{
		// This one converter-free extension feeds every helper below that needs no converter;
		// converted bindings get their own extension carrying the converter.
		var plain = new BindingExtension();
		// The visible binding hides the whole section, label included, while rollVisible, when
		// given, hides only the entry and button.
		View Row(string key, string dice, BindingBase visible, BindingBase text, BindingBase roll, BindingBase? rollVisible = null)
		{
			var entry = new Entry();
			entry.SetBinding(Entry.PlaceholderProperty, dice);
			entry.SetBinding(Entry.TextProperty, text);
			var button = new Button { Text = "Roll" };
			button.SetBinding(Button.CommandProperty, roll);
			var row = new HorizontalStackLayout { Spacing = 8, Children = { entry, button } };
			if (rollVisible is not null)
				row.SetBinding(IsVisibleProperty, rollVisible);
			var section = new VerticalStackLayout { Children = { new Label { Text = Strings.Get(key) }, row } };
			section.SetBinding(IsVisibleProperty, visible);
			return section;
		}

		var gold = (Layout)Row("EndOfGameGoldFoundPh", "ResolvedExplorationOutcome.Gold", IsExplorationGoldBinding(plain), ExplorationGoldAmountBinding(plain), AutoRollExplorationGoldCommandBinding(plain), ShowExplorationGoldRollBinding(plain));
		var fixedGold = new Label();
		fixedGold.SetBinding(Label.TextProperty, ExplorationGoldAmountBinding(plain));
		// The inverted converter shows this read-only amount exactly when the gold roll row is
		// hidden, so gold appears either as an editable roll or as fixed text.
		fixedGold.SetBinding(IsVisibleProperty, ShowExplorationGoldRollConvertedBinding(new BindingExtension { Converter = new InvertedBoolConverter() }));
		gold.Add(fixedGold);
		var artefact = (Layout)Row("EndOfGameArtefactPh", nameof(EndOfGamePageViewModel.BonusStatTestRollPlaceholder), ShowArtefactRollBinding(plain), ArtefactRollBinding(plain), AutoRollArtefactCommandBinding(plain));
		var artefactError = new Label { TextColor = Colors.Red };
		artefactError.SetBinding(Label.TextProperty, ArtefactRollErrorBinding(plain));
		artefactError.SetBinding(IsVisibleProperty, ArtefactRollErrorConvertedBinding(new BindingExtension { Converter = new IsStringNotNullOrEmptyConverter() }));
		artefact.Add(artefactError);
		var findsError = new Label { TextColor = Colors.Red };
		findsError.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.ExplorationFindsError);
		findsError.SetBinding(IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.ExplorationFindsError, converter: new IsStringNotNullOrEmptyConverter());
		// No rollVisible is passed, so the experience entry and button show whenever the section
		// does.
		var experience = Row("EndOfGameSharedExperiencePh", "ResolvedExplorationOutcome.Experience", HasDistributedHeroExperienceGrantBinding(plain), DistributedExperienceTotalBinding(plain), AutoRollDistributedExperienceCommandBinding(plain));
		return new VerticalStackLayout { Spacing = 8, Children = { gold, findsError, artefact, experience } };
	}
}
