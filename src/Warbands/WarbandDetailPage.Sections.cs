/*
 * Builds the warband page's roster and history area in code, as stacked sections whose typed
 * bindings resolve against a WarbandDetailViewModel binding context. The main roster, dead and
 * retired sections all render items with the warrior template passed in by the caller. Each roster
 * section pairs a chevron button with a list. The list's visibility follows an expanded flag on
 * the view model, and the view model's toggle commands flip those flags. The dead, retired and
 * history sections also hide entirely through their own view-model flags.
 */
using System;
using System.Linq;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Core.Models;

namespace MordheimLedgerApp.Features.Warbands;

public partial class WarbandDetailPage : ContentPage
{
    /// <summary>
    /// Shared by every chevron: an expanded flag of true shows a down-pointing arrow and false a
    /// right-pointing one. Being static, one instance serves all the bindings.
    /// </summary>
    private static readonly BoolToObjectConverter ExpandedChevronConverter = new()
    {
        TrueObject = "▾",
        FalseObject = "▸"
    };

    /// <summary>
    /// The order of the children is the on-screen order, top to bottom: main roster, dead, retired,
    /// then history.
    /// </summary>
    private View BuildRosterAndHistorySections(DataTemplate warriorTemplate)
    {
        return new VerticalStackLayout
        {
            Spacing = 12,
            Children =
            {
                BuildDramatisPersonaeBody(warriorTemplate),
                BuildDeadSection(warriorTemplate),
                BuildRetiredSection(warriorTemplate),
                BuildHistorySection()
            }
        };
    }

    /// <summary>
    /// Unlike the dead and retired sections, this one has no title or tappable header and is always
    /// visible. Only the chevron toggles it.
    /// </summary>
    private static View BuildDramatisPersonaeBody(DataTemplate warriorTemplate)
    {
        var chevron = new Button { BackgroundColor = Colors.Transparent, HorizontalOptions = LayoutOptions.End };
        chevron.SetBinding(Button.TextProperty, static (WarbandDetailViewModel vm) => vm.DramatisPersonaeExpanded, converter: ExpandedChevronConverter);
        chevron.SetBinding(Button.CommandProperty, static (WarbandDetailViewModel vm) => vm.ToggleDramatisPersonaeCommand);

        var list = new VerticalStackLayout { Spacing = 6 };
        // Collapsing only hides the list. Its ItemsSource stays bound, so the items remain
        // attached to the collection.
        list.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel vm) => vm.DramatisPersonaeExpanded);
        BindableLayout.SetItemTemplate(list, warriorTemplate);
        list.SetBinding(BindableLayout.ItemsSourceProperty, static (WarbandDetailViewModel vm) => vm.DramatisPersonae);

        return new VerticalStackLayout { Spacing = 6, Children = { chevron, list } };
    }

    /// <summary>
    /// Builds a header row (title plus chevron) over a collapsible list, and shows the whole block
    /// only while there are dead warriors.
    /// </summary>
    private static View BuildDeadSection(DataTemplate warriorTemplate)
    {
        var header = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        // Tapping anywhere on the header row toggles the list. The header and the chevron bind to
        // the same command.
        var headerTap = new TapGestureRecognizer();
        headerTap.SetBinding(TapGestureRecognizer.CommandProperty, static (WarbandDetailViewModel vm) => vm.ToggleDeadCommand);
        header.GestureRecognizers.Add(headerTap);

        var title = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };
        // For example, three dead warriors give the title "Dead (3)".
        title.SetBinding(Label.TextProperty, static (WarbandDetailViewModel vm) => vm.DeadWarriors.Count, stringFormat: "Dead ({0})");

        var chevron = new Button { BackgroundColor = Colors.Transparent };
        chevron.SetBinding(Button.TextProperty, static (WarbandDetailViewModel vm) => vm.DeadExpanded, converter: ExpandedChevronConverter);
        chevron.SetBinding(Button.CommandProperty, static (WarbandDetailViewModel vm) => vm.ToggleDeadCommand);

        header.Add(title, 0, 0);
        header.Add(chevron, 1, 0);

        var list = new VerticalStackLayout { Spacing = 6 };
        list.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel vm) => vm.DeadExpanded);
        BindableLayout.SetItemTemplate(list, warriorTemplate);
        list.SetBinding(BindableLayout.ItemsSourceProperty, static (WarbandDetailViewModel vm) => vm.DeadWarriors);

        var section = new VerticalStackLayout { Spacing = 6, Children = { header, list } };
        // Hiding the whole section, header included, means an empty list never shows a "Dead (0)"
        // header.
        section.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel vm) => vm.HasDeadWarriors);
        return section;
    }

    /// <summary>
    /// Has the same structure as BuildDeadSection, bound to the retired members of the view model
    /// instead.
    /// </summary>
    private static View BuildRetiredSection(DataTemplate warriorTemplate)
    {
        var header = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            }
        };
        var headerTap = new TapGestureRecognizer();
        headerTap.SetBinding(TapGestureRecognizer.CommandProperty, static (WarbandDetailViewModel vm) => vm.ToggleRetiredCommand);
        header.GestureRecognizers.Add(headerTap);

        var title = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };
        // For example, two retired warriors give the title "Retired (2)".
        title.SetBinding(Label.TextProperty, static (WarbandDetailViewModel vm) => vm.RetiredWarriors.Count, stringFormat: "Retired ({0})");

        var chevron = new Button { BackgroundColor = Colors.Transparent };
        chevron.SetBinding(Button.TextProperty, static (WarbandDetailViewModel vm) => vm.RetiredExpanded, converter: ExpandedChevronConverter);
        chevron.SetBinding(Button.CommandProperty, static (WarbandDetailViewModel vm) => vm.ToggleRetiredCommand);

        header.Add(title, 0, 0);
        header.Add(chevron, 1, 0);

        var list = new VerticalStackLayout { Spacing = 6 };
        list.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel vm) => vm.RetiredExpanded);
        BindableLayout.SetItemTemplate(list, warriorTemplate);
        list.SetBinding(BindableLayout.ItemsSourceProperty, static (WarbandDetailViewModel vm) => vm.RetiredWarriors);

        var section = new VerticalStackLayout { Spacing = 6, Children = { header, list } };
        // With no retired warriors, the whole block, header included, is hidden.
        section.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel vm) => vm.HasRetiredWarriors);
        return section;
    }

    private static View BuildHistorySection()
    {
        var addNote = new Button { HorizontalOptions = LayoutOptions.Start };
        // The button text is taken from the localization extension for the key HistoryAddNote and
        // applied as a binding, not as a literal string.
        addNote.SetBinding(Button.TextProperty, new WarbandLocExtension { Key = "HistoryAddNote" }.ProvideValue(null!));
        addNote.SetBinding(Button.CommandProperty, static (WarbandDetailViewModel vm) => vm.AddNoteCommand);

        var list = new VerticalStackLayout { Spacing = 8 };
        // The history template is defined inline, and each item's bindings resolve against a
        // HistoryEntry rather than the page's view model.
        BindableLayout.SetItemTemplate(list, new DataTemplate(() =>
        {
            var date = new Label { FontSize = 12, TextColor = Colors.Gray };
            // Shows the day without a leading zero, the abbreviated month name and a four-digit
            // year. The month name depends on the current culture.
            date.SetBinding(Label.TextProperty, static (HistoryEntry entry) => entry.Date, stringFormat: "{0:d MMM yyyy}");

            var text = new Label { LineBreakMode = LineBreakMode.WordWrap };
            text.SetBinding(Label.TextProperty, static (HistoryEntry entry) => entry.Text);

            return new VerticalStackLayout { Spacing = 2, Children = { date, text } };
        }));
        list.SetBinding(BindableLayout.ItemsSourceProperty, static (WarbandDetailViewModel vm) => vm.HistoryEntries);

        var section = new VerticalStackLayout { Spacing = 8, Children = { addNote, list } };
        // History has no collapse toggle. ShowHistory hides the add-note button and the entries
        // together.
        section.SetBinding(VisualElement.IsVisibleProperty, static (WarbandDetailViewModel vm) => vm.ShowHistory);
        return section;
    }
}
