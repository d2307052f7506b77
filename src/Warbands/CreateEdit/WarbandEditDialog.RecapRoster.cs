/*
 * Builds, in code, the roster lists shown in the warband edit dialog's recap: one list for heroes
 * and one for henchman groups, both bound to the same inherited item context. The IsHero property
 * picks between them: the hero list binds it directly, and the henchman list binds it through the
 * resource named InverseBoolConverter. Each row pairs an editable name with an equipment summary,
 * and henchman rows add a count. Both builders get their converters from FindStaticResource.
 */
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : DialogContent<bool>
{
    private VerticalStackLayout CreateHeroNameSlotsLayout()
    {
        var layout = new VerticalStackLayout { Spacing = 8 };
        // String-path bindings with no Source resolve against the inherited BindingContext, so
        // that object must expose IsHero and NameSlots.
        layout.SetBinding(VisualElement.IsVisibleProperty, "IsHero");
        layout.SetBinding(BindableLayout.ItemsSourceProperty, "NameSlots");
        // The template runs once per NameSlots item, and each slot becomes the BindingContext for
        // its own Name and EquipmentSummary bindings.
        BindableLayout.SetItemTemplate(layout, new DataTemplate(() =>
        {
            var slotLayout = new VerticalStackLayout { Spacing = 2 };

            var nameEntry = new Entry();
            nameEntry.SetBinding(Entry.TextProperty, "Name");
            nameEntry.FontSize = 13;
            slotLayout.Children.Add(nameEntry);

            var equipmentLabel = new Label();
            equipmentLabel.SetBinding(Label.TextProperty, "EquipmentSummary");
            equipmentLabel.FontSize = 10;
            equipmentLabel.SetDynamicResource(Label.TextColorProperty, "AppTextMuted");
            // The converter is fetched when each row is built, so the resource must already be
            // registered by then.
            equipmentLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("EquipmentSummary", converter: FindStaticResource("StringNotEmptyConverter") as IValueConverter));
            slotLayout.Children.Add(equipmentLabel);

            return slotLayout;
        }));
        return layout;
    }

    private VerticalStackLayout CreateHenchmanGroupsLayout()
    {
        var layout = new VerticalStackLayout { Spacing = 8 };
        layout.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsHero", converter: FindStaticResource("InverseBoolConverter") as IValueConverter));
        // The item source here is HenchmanGroupDrafts rather than NameSlots, so each row is one
        // group, not one named warrior.
        layout.SetBinding(BindableLayout.ItemsSourceProperty, "HenchmanGroupDrafts");
        BindableLayout.SetItemTemplate(layout, new DataTemplate(() =>
        {
            // The Star column takes whatever width remains for the name and summary, and the Auto
            // column is only as wide as the count label.
            var groupGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                ColumnSpacing = 8
            };

            var detailsLayout = new VerticalStackLayout { Spacing = 2 };
            Grid.SetColumn(detailsLayout, 0);

            var nameEntry = new Entry();
            nameEntry.SetBinding(Entry.TextProperty, "Name");
            nameEntry.FontSize = 13;
            detailsLayout.Children.Add(nameEntry);

            var equipmentLabel = new Label();
            equipmentLabel.SetBinding(Label.TextProperty, "EquipmentSummary");
            equipmentLabel.FontSize = 10;
            equipmentLabel.SetDynamicResource(Label.TextColorProperty, "AppTextMuted");
            equipmentLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("EquipmentSummary", converter: FindStaticResource("StringNotEmptyConverter") as IValueConverter));
            detailsLayout.Children.Add(equipmentLabel);

            groupGrid.Children.Add(detailsLayout);

            var countLabel = new Label();
            Grid.SetColumn(countLabel, 1);
            // The format turns a Count of 3 into "× 3".
            countLabel.SetBinding(Label.TextProperty, new Binding("Count", stringFormat: "× {0}"));
            countLabel.FontSize = 12;
            countLabel.SetDynamicResource(Label.TextColorProperty, "AppTextMuted");
            countLabel.VerticalOptions = LayoutOptions.Center;
            groupGrid.Children.Add(countLabel);

            return groupGrid;
        }));
        return layout;
    }

    /// <summary>
    /// Dialog-level resources take precedence over application-level ones with the same key. A key
    /// found in neither gives null, which the callers' "as IValueConverter" passes on as no
    /// converter.
    /// </summary>
    private object? FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var localValue))
            return localValue;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            return appValue;
        return null;
    }
}
