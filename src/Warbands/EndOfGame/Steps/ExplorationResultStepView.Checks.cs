/*
 * Builds this step's exploration-result UI in code, with compiled bindings on
 * EndOfGamePageViewModel that resolve through whatever binding context the view receives. A bonus
 * stat test row pairs a roll entry with an auto-roll button, and beneath it sit a composed
 * leader/field/value label and an error label. A double-roll section with two die inputs appears
 * only when the view model asks for it. An independent-threshold section renders one templated row
 * per IndependentOutcomeEntry, and each row binds to its own entry rather than to the page view
 * model.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : global::Microsoft.Maui.Controls.ContentView
{
	/// <summary>
	/// Nothing here assigns BindingContext, so every binding stays empty until an
	/// EndOfGamePageViewModel is set on this view or inherited from a parent.
	/// </summary>
	private View CreateExplorationResultLayout()
	{
		var bonusStatTestRollEntry = new Entry();
		bonusStatTestRollEntry.SetBinding(Entry.TextProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestRoll);
		bonusStatTestRollEntry.SetBinding(Entry.PlaceholderProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestRollPlaceholder);

		var autoRollBonusStatTestButton = new Button { Text = "Roll" };
		autoRollBonusStatTestButton.SetBinding(Button.CommandProperty, static (EndOfGamePageViewModel vm) => vm.AutoRollBonusStatTestCommand);

		var leaderNameSpan = new Span();
		// The null-conditional path yields null when no leader is chosen, so the span renders
		// blank instead of the binding failing.
		leaderNameSpan.SetBinding(Span.TextProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestLeader?.Warrior.Name);
		var fieldLabelSpan = new Span();
		fieldLabelSpan.SetBinding(Span.TextProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestFieldLabel);
		var statValueSpan = new Span();
		statValueSpan.SetBinding(Span.TextProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestStatValue);

		// Three bound spans are joined by literal single-space spans into one line, so a null
		// leader name still leaves the separating spaces in place.
		var bonusStatTestLeaderLabel = new Label
		{
			FormattedText = new FormattedString
			{
				Spans = { leaderNameSpan, new Span { Text = " " }, fieldLabelSpan, new Span { Text = " " }, statValueSpan }
			}
		};

		var bonusStatTestErrorLabel = new Label();
		bonusStatTestErrorLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestError);
		// The same error string drives both text and visibility; the converter returns false for
		// null or empty, so the label collapses when there is no error.
		bonusStatTestErrorLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.BonusStatTestError, converter: new IsStringNotNullOrEmptyConverter());

		var doubleDie1Entry = new Entry();
		doubleDie1Entry.SetBinding(Entry.TextProperty, static (EndOfGamePageViewModel vm) => vm.ExplorationDoubleDie1);
		var autoRollDoubleDie1Button = new Button { Text = "Roll" };
		autoRollDoubleDie1Button.SetBinding(Button.CommandProperty, static (EndOfGamePageViewModel vm) => vm.AutoRollExplorationDoubleDie1Command);

		var doubleDie2Entry = new Entry();
		doubleDie2Entry.SetBinding(Entry.TextProperty, static (EndOfGamePageViewModel vm) => vm.ExplorationDoubleDie2);
		var autoRollDoubleDie2Button = new Button { Text = "Roll" };
		autoRollDoubleDie2Button.SetBinding(Button.CommandProperty, static (EndOfGamePageViewModel vm) => vm.AutoRollExplorationDoubleDie2Command);

		var doubleRollErrorLabel = new Label();
		doubleRollErrorLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.ExplorationDoubleRollError);
		doubleRollErrorLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.ExplorationDoubleRollError, converter: new IsStringNotNullOrEmptyConverter());

		var doubleRollSection = new VerticalStackLayout
		{
			Children =
			{
				new HorizontalStackLayout { Children = { doubleDie1Entry, autoRollDoubleDie1Button } },
				new HorizontalStackLayout { Children = { doubleDie2Entry, autoRollDoubleDie2Button } },
				doubleRollErrorLabel
			}
		};
		// The whole two-dice block, including its error label, is hidden unless
		// ShowDoubleRollCheck is true.
		doubleRollSection.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.ShowDoubleRollCheck);

		var independentOutcomeList = new VerticalStackLayout();
		// BindableLayout builds one child per item from the template below, and each child's
		// BindingContext is that item, which is why the template binds to IndependentOutcomeEntry.
		independentOutcomeList.SetBinding(BindableLayout.ItemsSourceProperty, static (EndOfGamePageViewModel vm) => vm.IndependentOutcomeEntries);
		BindableLayout.SetItemTemplate(independentOutcomeList, new DataTemplate(CreateIndependentOutcomeEntryView));

		var independentSection = new VerticalStackLayout { Children = { independentOutcomeList } };
		// Visibility only hides the list; the items are still created whenever
		// IndependentOutcomeEntries has elements.
		independentSection.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.IsIndependentThresholdResult);

		return new VerticalStackLayout
		{
			Children =
			{
				new HorizontalStackLayout { Children = { bonusStatTestRollEntry, autoRollBonusStatTestButton } },
				bonusStatTestLeaderLabel,
				bonusStatTestErrorLabel,
				doubleRollSection,
				independentSection
			}
		};
	}

	/// <summary>
	/// Static because it touches no view state; every value comes from the IndependentOutcomeEntry
	/// bound to the row.
	/// </summary>
	private static View CreateIndependentOutcomeEntryView()
	{
		var outcomeLabel = new Label();
		outcomeLabel.SetBinding(Label.TextProperty, static (IndependentOutcomeEntry entry) => entry.Label);

		var thresholdLabel = new Label();
		thresholdLabel.SetBinding(Label.TextProperty, static (IndependentOutcomeEntry entry) => entry.ThresholdLabel);

		var checkRollEntry = new Entry();
		checkRollEntry.SetBinding(Entry.TextProperty, static (IndependentOutcomeEntry entry) => entry.CheckRoll);

		var autoRollCheckButton = new Button { Text = "Roll" };
		autoRollCheckButton.SetBinding(Button.CommandProperty, static (IndependentOutcomeEntry entry) => entry.AutoRollCheckCommand);

		var checkRollErrorLabel = new Label();
		checkRollErrorLabel.SetBinding(Label.TextProperty, static (IndependentOutcomeEntry entry) => entry.CheckRollError);
		checkRollErrorLabel.SetBinding(VisualElement.IsVisibleProperty, static (IndependentOutcomeEntry entry) => entry.CheckRollError, converter: new IsStringNotNullOrEmptyConverter());

		// Disabled so it only displays Missed and the user cannot toggle it; it appears only once
		// ShowResult is true.
		var missedCheckBox = new CheckBox { IsEnabled = false };
		missedCheckBox.SetBinding(CheckBox.IsCheckedProperty, static (IndependentOutcomeEntry entry) => entry.Missed);
		missedCheckBox.SetBinding(VisualElement.IsVisibleProperty, static (IndependentOutcomeEntry entry) => entry.ShowResult);

		var checkSection = new VerticalStackLayout
		{
			Children =
			{
				thresholdLabel,
				new HorizontalStackLayout { Children = { checkRollEntry, autoRollCheckButton } },
				checkRollErrorLabel,
				missedCheckBox
			}
		};
		// Inverted: the threshold, roll input and result are shown only when IsAuto is false,
		// while the outcome label above stays visible in both cases.
		checkSection.SetBinding(VisualElement.IsVisibleProperty, static (IndependentOutcomeEntry entry) => entry.IsAuto, converter: new InvertedBoolConverter());

		return new VerticalStackLayout { Children = { outcomeLabel, checkSection } };
	}
}
