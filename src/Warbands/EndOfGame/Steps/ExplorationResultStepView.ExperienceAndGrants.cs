/*
 * Builds in code the part of the end-of-game exploration step where exploration experience is
 * shared among heroes and optional grants are picked: an equipped henchman group, free hired
 * swords and a weapon blessing. The controls outside templates use typed bindings to
 * EndOfGamePageViewModel, so the view expects that view model as its inherited binding context.
 * Item templates bind to their own items and reach the view model's commands through a relative
 * source. Each grant section hides itself when its Has...Grant flag is false, and each error label
 * shows only when its message has text.
 */
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Core.Models;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : ContentView
{
    /// <summary>
    /// Builds a new control tree on each call, with nothing cached, so every call creates its own
    /// controls and bindings.
    /// </summary>
    private View BuildExperienceAndGrantsSection()
    {
        // Inside a DataTemplate the binding context is the item, so this source walks up the
        // visual tree to the nearest ancestor whose BindingContext is an EndOfGamePageViewModel.
        // One instance is shared by every chip the template creates.
        var viewModelSource = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EndOfGamePageViewModel));

        // Distributed exploration experience
        var distributedExperienceErrorLabel = new Label { TextColor = Colors.Red };
        distributedExperienceErrorLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.DistributedExperienceError);
        // Hides the label when the message is null or empty, so a blank red line takes no space.
        distributedExperienceErrorLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.DistributedExperienceError, converter: new IsStringNotNullOrEmptyConverter());

        var heroList = new VerticalStackLayout { Spacing = 4 };
        // Each entry is a WarriorOutcomeRow, and the template below binds to that row rather than
        // to the page view model.
        heroList.SetBinding(BindableLayout.ItemsSourceProperty, static (EndOfGamePageViewModel vm) => vm.DistributedExperienceEligibleHeroes);
        BindableLayout.SetItemTemplate(heroList, new DataTemplate(() =>
        {
            var nameLabel = new Label { VerticalOptions = LayoutOptions.Center };
            nameLabel.SetBinding(Label.TextProperty, static (WarriorOutcomeRow row) => row.Name);

            // Minimum 0 stops negative allotments. Maximum is left at the Stepper default, so this
            // control does not hold the total to what is left to share.
            var experienceStepper = new Stepper { Minimum = 0, Increment = 1 };
            experienceStepper.SetBinding(BindingContextProperty, static (WarriorOutcomeRow row) => row);
            // TwoWay, so each press writes back into the row's DistributedExplorationExperience.
            experienceStepper.SetBinding(Stepper.ValueProperty, static (WarriorOutcomeRow row) => row.DistributedExplorationExperience, BindingMode.TwoWay);

            var amountLabel = new Label { VerticalOptions = LayoutOptions.Center };
            amountLabel.SetBinding(BindingContextProperty, static (WarriorOutcomeRow row) => row);
            // Shows the same value as the stepper next to it: pressing + twice from 0 displays 2.
            amountLabel.SetBinding(Label.TextProperty, nameof(WarriorOutcomeRow.DistributedExplorationExperience));

            return new HorizontalStackLayout
            {
                Spacing = 8,
                Children = { nameLabel, experienceStepper, amountLabel }
            };
        }));

        var remainingLabel = new Label();
        remainingLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.DistributedExperienceRemaining);
        // Only a null value hides the label, so a remaining total of 0 still shows.
        remainingLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.DistributedExperienceRemaining, converter: new IsNotNullConverter());

        // Optional equipped henchman group
        var equippedHenchmanPicker = new Picker();
        equippedHenchmanPicker.SetBinding(Picker.ItemsSourceProperty, static (EndOfGamePageViewModel vm) => vm.EquippedHenchmanGroupOptions);
        // TwoWay, so the choice made in the picker is written back to the view model.
        equippedHenchmanPicker.SetBinding(Picker.SelectedItemProperty, static (EndOfGamePageViewModel vm) => vm.SelectedEquippedHenchmanGroupOption, BindingMode.TwoWay);

        var equippedHenchmanTreasuryLabel = new Label();
        equippedHenchmanTreasuryLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.ShowEquippedHenchmanTreasury);
        equippedHenchmanTreasuryLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.EquippedHenchmanTreasuryAfter);

        var equippedHenchmanErrorLabel = new Label { TextColor = Colors.Red };
        equippedHenchmanErrorLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.EquippedHenchmanError);
        equippedHenchmanErrorLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.EquippedHenchmanError, converter: new IsStringNotNullOrEmptyConverter());

        var equippedHenchmanSection = new VerticalStackLayout
        {
            Spacing = 6,
            Children = { equippedHenchmanPicker, equippedHenchmanTreasuryLabel, equippedHenchmanErrorLabel }
        };
        // Hides the picker, the treasury line and the error together when the grant does not
        // apply.
        equippedHenchmanSection.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.HasOptionalEquippedHenchmanGrant);

        // Free hired swords
        var freeHiredSwordChips = new FlexLayout { Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap };
        freeHiredSwordChips.SetBinding(BindableLayout.ItemsSourceProperty, static (EndOfGamePageViewModel vm) => vm.FreeHiredSwordChipItems);
        BindableLayout.SetItemTemplate(freeHiredSwordChips, new DataTemplate(() =>
        {
            var chipLabel = new Label { VerticalOptions = LayoutOptions.Center };
            // "." binds to the chip's item itself, so the chip text is that item's string form.
            chipLabel.SetBinding(Label.TextProperty, ".");

            var detailTap = new TapGestureRecognizer();
            // The explicit source replaces the item context so the command is found on the page
            // view model.
            detailTap.SetBinding(TapGestureRecognizer.CommandProperty, static (EndOfGamePageViewModel vm) => vm.ShowFreeHiredSwordDetailCommand, source: viewModelSource);
            // Passes the tapped chip's item as the parameter, which tells the command which hired
            // sword was chosen. The remove button below does the same.
            detailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            chipLabel.GestureRecognizers.Add(detailTap);

            var removeButton = new Button { Text = "✕" };
            removeButton.SetBinding(Button.CommandProperty, static (EndOfGamePageViewModel vm) => vm.RemoveFreeHiredSwordCommand, source: viewModelSource);
            removeButton.SetBinding(Button.CommandParameterProperty, ".");

            return new Border
            {
                Padding = new Thickness(8, 4),
                Margin = new Thickness(0, 0, 6, 6),
                Content = new HorizontalStackLayout
                {
                    Spacing = 4,
                    Children = { chipLabel, removeButton }
                }
            };
        }));

        var addFreeHiredSwordButton = new Button { Text = "Add" };
        // No relative source is needed here, because this button sits outside the template and
        // inherits the page view model directly.
        addFreeHiredSwordButton.SetBinding(Button.CommandProperty, static (EndOfGamePageViewModel vm) => vm.AddFreeHiredSwordCommand);

        var freeHiredSwordErrorLabel = new Label { TextColor = Colors.Red };
        freeHiredSwordErrorLabel.SetBinding(Label.TextProperty, static (EndOfGamePageViewModel vm) => vm.FreeHiredSwordError);
        freeHiredSwordErrorLabel.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.FreeHiredSwordError, converter: new IsStringNotNullOrEmptyConverter());

        var freeHiredSwordSection = new VerticalStackLayout
        {
            Spacing = 6,
            Children = { freeHiredSwordChips, addFreeHiredSwordButton, freeHiredSwordErrorLabel }
        };
        freeHiredSwordSection.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.HasFreeHiredSwordGrant);

        // Weapon blessing
        var weaponBlessingPicker = new Picker();
        weaponBlessingPicker.SetBinding(Picker.ItemsSourceProperty, static (EndOfGamePageViewModel vm) => vm.WeaponBlessingOptions);
        weaponBlessingPicker.SetBinding(Picker.SelectedItemProperty, static (EndOfGamePageViewModel vm) => vm.SelectedWeaponBlessingOption, BindingMode.TwoWay);

        var blessedWeaponPreviewLabel = new Label();
        // Makes BlessedWeaponPreview itself the label's context, so the "." text binding below
        // shows that object's string form.
        blessedWeaponPreviewLabel.SetBinding(BindingContextProperty, static (EndOfGamePageViewModel vm) => vm.BlessedWeaponPreview);
        blessedWeaponPreviewLabel.SetBinding(Label.TextProperty, ".");

        var weaponBlessingSection = new VerticalStackLayout
        {
            Spacing = 6,
            Children = { weaponBlessingPicker, blessedWeaponPreviewLabel }
        };
        // Hides the picker and the preview together when no weapon blessing is granted.
        weaponBlessingSection.SetBinding(VisualElement.IsVisibleProperty, static (EndOfGamePageViewModel vm) => vm.HasWeaponBlessingGrant);

        // Fixed order: error message, hero rows, remaining total, then the three grant sections,
        // each of which collapses when it does not apply.
        return new VerticalStackLayout
        {
            Spacing = 12,
            Children =
            {
                distributedExperienceErrorLabel,
                heroList,
                remainingLabel,
                equippedHenchmanSection,
                freeHiredSwordSection,
                weaponBlessingSection
            }
        };
    }
}
