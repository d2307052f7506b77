/*
 * Builds the recruitment part of the warband edit dialog in code: a stack holding a loading
 * spinner, the remaining treasury, an equipment error, a list of recruited rows and a names tab.
 * Both the recruited list and the names tab take their items from RecruitedRows, so each row
 * object gets two views: recruit details in one and name entries in the other. Each item is drawn
 * by a DataTemplate factory method whose bindings resolve against that item. Buttons inside items
 * reach the dialog view model's commands through DialogCommand and pass their own item as the
 * parameter. The methods only create bindings, so the view model has to be in the binding context
 * for any of it to show data.
 */
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Warriors;
using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : DialogContent<bool>
{
    /// <summary>
    /// Children appear top to bottom in the order listed in the returned stack, so the loading
    /// spinner and treasury always sit above both row lists.
    /// </summary>
    private View BuildRecruitmentLayout()
    {
        var loadingIndicator = new ActivityIndicator();
        // The path goes through a Loading object on the binding context. One flag drives both
        // running and visibility, so the idle spinner takes up no space.
        loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("Loading.IsLoading"));
        loadingIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("Loading.IsLoading"));

        var treasuryLabel = new Label
        {
            FontSize = 16,
            FontFamily = "NeueHaasDisplay"
        };
        treasuryLabel.SetBinding(Label.TextProperty, new Binding(nameof(WarbandEditDialogViewModel.RemainingTreasuryDisplay)));

        var equipmentErrorLabel = new Label
        {
            FontSize = 12,
            FontFamily = "NeueHaasDisplay"
        };
        equipmentErrorLabel.SetBinding(Label.TextProperty, new Binding(nameof(WarbandEditDialogViewModel.EquipmentError)));
        // The converter hides the label while EquipmentError is null or empty, which keeps a blank
        // line from reserving space.
        equipmentErrorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarbandEditDialogViewModel.EquipmentError), converter: new IsStringNotNullOrEmptyConverter()));

        var recruitedRowsLayout = new VerticalStackLayout { Spacing = 8 };
        // The factory is called once for each item in RecruitedRows, and that row becomes the
        // binding context of the view it returns.
        BindableLayout.SetItemTemplate(recruitedRowsLayout, new DataTemplate(CreateRecruitRowView));
        recruitedRowsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(WarbandEditDialogViewModel.RecruitedRows)));

        var namesTabLoadingIndicator = new ActivityIndicator();
        namesTabLoadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("Loading.IsLoading"));
        namesTabLoadingIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("Loading.IsLoading"));

        var namesTabRowsLayout = new VerticalStackLayout { Spacing = 8 };
        BindableLayout.SetItemTemplate(namesTabRowsLayout, new DataTemplate(CreateNamesTabRowView));
        // This binds the same collection as recruitedRowsLayout but with a different template, so
        // one row object is rendered separately in each layout.
        namesTabRowsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(WarbandEditDialogViewModel.RecruitedRows)));

        var namesTab = new VerticalStackLayout
        {
            Spacing = 8,
            Children =
            {
                namesTabLoadingIndicator,
                namesTabRowsLayout
            }
        };
        // The names tab is toggled by IsWarriorNamesTab, and the recruited rows above give way to it
        // (in edit mode, where every tab shows, both stay).
        namesTab.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarbandEditDialogViewModel.IsWarriorNamesTab)));
        // Visibility of the recruit list and the names tab come from two separate flags, so any
        // mix of the two can show at once.
        recruitedRowsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarbandEditDialogViewModel.IsRecruitedRowsTab)));

        return new VerticalStackLayout
        {
            Spacing = 8,
            Children =
            {
                loadingIndicator,
                treasuryLabel,
                equipmentErrorLabel,
                recruitedRowsLayout,
                namesTab
            }
        };
    }

    /// <summary>
    /// Exactly one of the two child lists is visible for a row, and IsHero picks which. A hero row
    /// shows its NameSlots and a non-hero row shows its HenchmanGroupDrafts. Both lists stay bound
    /// whether they are shown or not.
    /// </summary>
    private object CreateRecruitRowView()
    {
        var henchmanGroupsLayout = new VerticalStackLayout { Spacing = 6 };
        // InvertedBoolConverter flips IsHero, so this list shows only for non-hero rows.
        henchmanGroupsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarriorRecruitRow.IsHero), converter: new InvertedBoolConverter()));
        BindableLayout.SetItemTemplate(henchmanGroupsLayout, new DataTemplate(CreateHenchmanGroupView));
        henchmanGroupsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(WarriorRecruitRow.HenchmanGroupDrafts)));

        var nameSlotsLayout = new VerticalStackLayout { Spacing = 4 };
        BindableLayout.SetItemTemplate(nameSlotsLayout, new DataTemplate(CreateNameSlotView));
        nameSlotsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(WarriorRecruitRow.NameSlots)));
        nameSlotsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarriorRecruitRow.IsHero)));

        return new VerticalStackLayout
        {
            Spacing = 6,
            Children =
            {
                henchmanGroupsLayout,
                nameSlotsLayout
            }
        };
    }

    /// <summary>
    /// Builds one henchman group entry. The split and remove buttons pass the group itself as their
    /// command parameter, so a handler can tell which group was clicked.
    /// </summary>
    private object CreateHenchmanGroupView()
    {
        var nameEntry = new Entry
        {
            Placeholder = "No Name",
            FontSize = 16,
            FontFamily = "NeueHaasDisplay"
        };
        nameEntry.SetBinding(Entry.TextProperty, new Binding(nameof(HenchmanGroupDraft.Name)));

        var countLabel = new Label
        {
            FontSize = 14,
            FontFamily = "NeueHaasDisplay"
        };
        // The format string prefixes the count. For example, Count 5 displays as "x5".
        countLabel.SetBinding(Label.TextProperty, new Binding(nameof(HenchmanGroupDraft.Count), stringFormat: "x{0}"));

        var splitButton = new Button
        {
            Text = "SPLIT",
            FontSize = 14,
            FontFamily = "UnifrakturMaguntia"
        };
        // SPLIT appears only while the group's CanSplit is true. REMOVE has no visibility binding
        // and is always shown.
        splitButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(HenchmanGroupDraft.CanSplit)));
        // The "." path binds the parameter to the item's own binding context, which is the
        // HenchmanGroupDraft this view was built for.
        splitButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        splitButton.SetBinding(Button.CommandProperty, DialogCommand(nameof(WarbandEditDialogViewModel.SplitHenchmanGroupDraftCommand)));

        var removeButton = new Button
        {
            Text = "REMOVE",
            FontSize = 14,
            FontFamily = "UnifrakturMaguntia"
        };
        removeButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        removeButton.SetBinding(Button.CommandProperty, DialogCommand(nameof(WarbandEditDialogViewModel.RemoveHenchmanGroupDraftCommand)));

        // Only this layout's visibility is bound here. No children are added to it in this method.
        var tabsView = new VerticalStackLayout { Spacing = 4 };
        tabsView.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(HenchmanGroupDraft.ShowTabsView)));

        return new VerticalStackLayout
        {
            Spacing = 4,
            Children =
            {
                nameEntry,
                countLabel,
                new HorizontalStackLayout
                {
                    Spacing = 6,
                    Children =
                    {
                        splitButton,
                        removeButton
                    }
                },
                tabsView
            }
        };
    }

    /// <summary>
    /// Recruit-tab view of a single hero name slot. It shows the slot's label and an EQUIPMENT
    /// button that sends the slot itself to AddEquipmentCommand.
    /// </summary>
    private object CreateNameSlotView()
    {
        var slotLabel = new Label
        {
            FontSize = 16,
            FontFamily = "NeueHaasDisplay"
        };
        slotLabel.SetBinding(Label.TextProperty, new Binding(nameof(WarriorNameSlot.DisplayLabel)));

        var slotButton = new Button
        {
            Text = "EQUIPMENT",
            FontSize = 14,
            FontFamily = "UnifrakturMaguntia"
        };
        slotButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        // Inside the template the binding context is the slot, which does not carry the dialog's
        // commands. DialogCommand instead looks up the ancestor elements for one whose binding
        // context is a WarbandEditDialogViewModel and binds the command from there.
        slotButton.SetBinding(Button.CommandProperty, DialogCommand(nameof(WarbandEditDialogViewModel.AddEquipmentCommand)));

        var tabsView = new VerticalStackLayout { Spacing = 4 };
        tabsView.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarriorNameSlot.ShowTabsView)));

        return new VerticalStackLayout
        {
            Spacing = 4,
            Children =
            {
                slotLabel,
                slotButton,
                tabsView
            }
        };
    }

    /// <summary>A command of the dialog's view model, for a button inside a row.</summary>
    private static Binding DialogCommand(string path) =>
        new(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(WarbandEditDialogViewModel)));

    /// <summary>
    /// Names-tab row: a non-hero row returns a hidden layout, so henchmen get no name entries on
    /// this tab. Hero rows list one entry per name slot.
    /// </summary>
    private object CreateNamesTabRowView()
    {
        var nameSlotsLayout = new VerticalStackLayout { Spacing = 4 };
        nameSlotsLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarriorRecruitRow.IsHero)));
        BindableLayout.SetItemTemplate(nameSlotsLayout, new DataTemplate(CreateNamesTabSlotView));
        nameSlotsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(WarriorRecruitRow.NameSlots)));

        return nameSlotsLayout;
    }

    /// <summary>
    /// Names-tab view of a single slot. It pairs an editable name with a summary of the slot's
    /// equipment.
    /// </summary>
    private object CreateNamesTabSlotView()
    {
        var nameEntry = new Entry
        {
            Placeholder = "No Name",
            FontSize = 16,
            FontFamily = "NeueHaasDisplay"
        };
        // An Entry's Text binds two-way by default, so typing here writes back to the slot's Name.
        nameEntry.SetBinding(Entry.TextProperty, new Binding(nameof(WarriorNameSlot.Name)));

        var equipmentSummaryLabel = new Label
        {
            FontSize = 12,
            FontFamily = "NeueHaasDisplay"
        };
        equipmentSummaryLabel.SetBinding(Label.TextProperty, new Binding(nameof(WarriorNameSlot.EquipmentSummary)));
        // As with the equipment error, the summary is hidden when it is null or empty.
        equipmentSummaryLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(WarriorNameSlot.EquipmentSummary), converter: new IsStringNotNullOrEmptyConverter()));

        return new VerticalStackLayout
        {
            Spacing = 4,
            Children =
            {
                nameEntry,
                equipmentSummaryLabel
            }
        };
    }
}
