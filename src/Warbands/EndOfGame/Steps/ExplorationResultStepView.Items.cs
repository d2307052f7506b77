/*
 * Builds, in code, the cards and controls that show what an exploration result yields. Each
 * control binds by property name to the end-of-game page view model, which is resolved from the
 * inherited binding context. Both item cards come from one builder that binds a category icon and
 * a tap command. The henchman card has its own command. One flag switches the quantity row between
 * a label and an editable entry.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

public partial class ExplorationResultStepView : ContentView
{
    private View BuildExplorationResultItems()
    {
        // Looked up once and shared by both equipment cards. When the resource is missing, the
        // label binding gets no converter and shows the category value unconverted.
        var categoryConverter = FindCategoryConverter();
        var layout = new VerticalStackLayout { Spacing = 8 };

        // Bonus stat test item
        var bonusStatTestCard = BuildEquipmentCard(nameof(EndOfGamePageViewModel.BonusStatTestItem), categoryConverter);
        // This card has no visibility binding, so it stays shown even when its item is null. The
        // artefact card below hides on null.
        layout.Add(bonusStatTestCard);

        // Resolved artefact
        var artefactCard = BuildEquipmentCard(nameof(EndOfGamePageViewModel.ResolvedArtefactItem), categoryConverter);
        artefactCard.SetBinding(IsVisibleProperty,
            new Binding(nameof(EndOfGamePageViewModel.ResolvedArtefactItem), converter: new IsNotNullConverter()));
        layout.Add(artefactCard);

        // Free henchman
        var henchmanCard = new Border { Padding = 8 };
        henchmanCard.SetBinding(IsVisibleProperty,
            new Binding(nameof(EndOfGamePageViewModel.ResolvedFreeHenchman), converter: new IsNotNullConverter()));
        var henchmanTap = new TapGestureRecognizer();
        henchmanTap.SetBinding(TapGestureRecognizer.CommandParameterProperty,
            new Binding(nameof(EndOfGamePageViewModel.ResolvedFreeHenchman)));
        henchmanTap.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding(nameof(EndOfGamePageViewModel.ShowFreeHenchmanDetailCommand)));
        henchmanCard.GestureRecognizers.Add(henchmanTap);
        layout.Add(henchmanCard);

        // Item quantity
        var quantityLabel = new Label { VerticalOptions = LayoutOptions.Center };
        quantityLabel.SetBinding(Label.TextProperty,
            new Binding(nameof(EndOfGamePageViewModel.ExplorationItemQuantity), stringFormat: "Quantity: {0}"));
        // ShowExplorationItemQuantityRoll picks the mode. When false, the label shows, for example
        // "Quantity: 3". When true, the label hides and the entry and roll button show instead.
        quantityLabel.SetBinding(IsVisibleProperty,
            new Binding(nameof(EndOfGamePageViewModel.ShowExplorationItemQuantityRoll), converter: new InvertedBoolConverter()));

        var quantityEntry = new Entry { Keyboard = Keyboard.Numeric, WidthRequest = 80 };
        // Two-way, so typed text flows back into ExplorationItemQuantity through the binding
        // engine's conversion.
        quantityEntry.SetBinding(Entry.TextProperty,
            new Binding(nameof(EndOfGamePageViewModel.ExplorationItemQuantity), BindingMode.TwoWay));
        quantityEntry.SetBinding(IsVisibleProperty,
            new Binding(nameof(EndOfGamePageViewModel.ShowExplorationItemQuantityRoll)));

        var autoRollButton = new Button { Text = "Roll" };
        autoRollButton.SetBinding(Button.CommandProperty,
            new Binding(nameof(EndOfGamePageViewModel.AutoRollExplorationItemQuantityCommand)));
        autoRollButton.SetBinding(IsVisibleProperty,
            new Binding(nameof(EndOfGamePageViewModel.ShowExplorationItemQuantityRoll)));

        var quantityRow = new HorizontalStackLayout { Spacing = 8 };
        quantityRow.Add(quantityLabel);
        quantityRow.Add(quantityEntry);
        quantityRow.Add(autoRollButton);
        layout.Add(quantityRow);

        return layout;
    }

    /// <summary>
    /// The object at itemPath must expose Item.Category. The tap sends that whole object, not its
    /// inner Item, to ShowExplorationItemDetailCommand.
    /// </summary>
    private static Border BuildEquipmentCard(string itemPath, IValueConverter? categoryConverter)
    {
        var categoryLabel = new Label { VerticalOptions = LayoutOptions.Center, FontFamily = "RpgAwesome" };
        categoryLabel.SetBinding(Label.TextProperty,
            new Binding($"{itemPath}.Item.Category", converter: categoryConverter));

        var card = new Border { Padding = 8, Content = categoryLabel };

        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(itemPath));
        tap.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding(nameof(EndOfGamePageViewModel.ShowExplorationItemDetailCommand)));
        card.GestureRecognizers.Add(tap);

        return card;
    }

    private static IValueConverter? FindCategoryConverter()
    {
        // Comparing with true makes a missing current application count as not found. A resource
        // that is not an IValueConverter also yields null through the as cast.
        if (Application.Current?.Resources.TryGetValue("EquipmentCategoryIconConverter", out var converter) == true)
        {
            return converter as IValueConverter;
        }

        return null;
    }
}
