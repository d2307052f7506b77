/*
 * Builds two parts of the warband setup dialog in code: a recap panel and a footer, each a
 * VerticalStackLayout whose controls bind by property name to the view model. No binding names a
 * source, so each resolves against the binding context the dialog passes down. The footer holds
 * two button rows, and only one is visible at a time, chosen by IsWizardMode.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>
/// Warband setup dialog backed by <see cref="WarbandEditDialogViewModel"/>.
/// </summary>
public partial class WarbandEditDialog : DialogContent<bool>
{
    /// <summary>
    /// Stacks the recap labels, the existing-warband checkbox and the list of recap lines in a
    /// fixed top-to-bottom order.
    /// </summary>
    private View BuildRecapSection()
    {
        var titleLabel = new Label();
        titleLabel.SetBinding(Label.TextProperty, nameof(WarbandEditDialogViewModel.RecapTitle));

        var treasuryLabel = new Label();
        treasuryLabel.SetBinding(Label.TextProperty, nameof(WarbandEditDialogViewModel.RemainingTreasuryDisplay));

        var rosterLabel = new Label();
        rosterLabel.SetBinding(Label.TextProperty, nameof(WarbandEditDialogViewModel.RosterCountDisplay));

        var ratingLabel = new Label();
        ratingLabel.SetBinding(Label.TextProperty, nameof(WarbandEditDialogViewModel.RecapRatingDisplay));

        var wyrdstoneLabel = new Label();
        wyrdstoneLabel.SetBinding(Label.TextProperty, nameof(WarbandEditDialogViewModel.RecapWyrdstoneDisplay));

        var existingWarbandCheckBox = new CheckBox();
        existingWarbandCheckBox.SetBinding(CheckBox.IsCheckedProperty, nameof(WarbandEditDialogViewModel.IsExistingWarband));

        var recapLinesView = new CollectionView
        {
            ItemTemplate = new DataTemplate(CreateRecapLine)
        };
        recapLinesView.SetBinding(ItemsView.ItemsSourceProperty, nameof(WarbandEditDialogViewModel.RecapLines));

        return new VerticalStackLayout
        {
            Children =
            {
                titleLabel,
                treasuryLabel,
                rosterLabel,
                ratingLabel,
                wyrdstoneLabel,
                existingWarbandCheckBox,
                recapLinesView
            }
        };
    }

    private View BuildFooter()
    {
        // One converter instance serves both inverted bindings below.
        var invertedBoolConverter = new InvertedBoolConverter();

        var wizardCancelButton = new Button { Text = "Cancel" };
        wizardCancelButton.SetBinding(Button.CommandProperty, nameof(WarbandEditDialogViewModel.CancelCommand));

        var backButton = new Button { Text = "Back" };
        backButton.SetBinding(Button.CommandProperty, nameof(WarbandEditDialogViewModel.BackCommand));
        // The Back button is shown only while CanGoBack is true.
        backButton.SetBinding(IsVisibleProperty, nameof(WarbandEditDialogViewModel.CanGoBack));

        var nextButton = new Button { Text = "Next" };
        nextButton.SetBinding(Button.CommandProperty, nameof(WarbandEditDialogViewModel.NextCommand));
        // Next and Save bind to IsLastStep with opposite sense, so only one shows: with IsLastStep
        // false, Next is visible and Save is hidden.
        nextButton.SetBinding(IsVisibleProperty, nameof(WarbandEditDialogViewModel.IsLastStep), converter: invertedBoolConverter);

        var wizardSaveButton = new Button { Text = "Save" };
        wizardSaveButton.SetBinding(Button.CommandProperty, nameof(WarbandEditDialogViewModel.SaveCommand));
        wizardSaveButton.SetBinding(IsVisibleProperty, nameof(WarbandEditDialogViewModel.IsLastStep));

        var wizardFooter = new HorizontalStackLayout
        {
            Children = { wizardCancelButton, backButton, nextButton, wizardSaveButton }
        };
        // With IsWizardMode true this row shows and the edit row hides; with false, the reverse.
        wizardFooter.SetBinding(IsVisibleProperty, nameof(WarbandEditDialogViewModel.IsWizardMode));

        // The edit row reuses CancelCommand and SaveCommand, so changing either command changes
        // both modes.
        var editCancelButton = new Button { Text = "Cancel" };
        editCancelButton.SetBinding(Button.CommandProperty, nameof(WarbandEditDialogViewModel.CancelCommand));

        var editSaveButton = new Button { Text = "Save" };
        editSaveButton.SetBinding(Button.CommandProperty, nameof(WarbandEditDialogViewModel.SaveCommand));

        var editFooter = new HorizontalStackLayout
        {
            Children = { editCancelButton, editSaveButton }
        };
        editFooter.SetBinding(IsVisibleProperty, nameof(WarbandEditDialogViewModel.IsWizardMode), converter: invertedBoolConverter);

        // Both rows stay in the layout, and their visibility bindings decide which one is seen.
        return new VerticalStackLayout { Children = { wizardFooter, editFooter } };
    }
}
