/*
 * Provides two recruit-editing views that throw away and rebuild their whole content whenever any
 * of their bindable properties changes. WarriorRecruitListView renders ItemsSource through a
 * BindableLayout template; its buttons hand their row, the item's binding context, to the detail,
 * decrement and increment commands. RecruitSlotTabsView keeps the kit tabs whose add command can
 * run for Item, remembers the chosen tab in a private field across rebuilds, and binds chips to
 * the list on Item that the tab names. Commands are read when Build runs, so a changed command
 * takes effect through the rebuild its own change triggers.
 */
using System.Collections;
using System.Windows.Input;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Components;

/// <summary>A titled list of warrior types to recruit: each row's label and count between − and +, and ⓘ for its details. The commands get the row.</summary>
public class WarriorRecruitListView : ContentView
{
    /// <summary>
    /// Every property shares the Build callback, so setting several in XAML rebuilds the view once
    /// per property.
    /// </summary>
    public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable));
    public static readonly BindableProperty HeaderTextProperty = Create(nameof(HeaderText), typeof(string));
    public static readonly BindableProperty IncrementCommandProperty = Create(nameof(IncrementCommand), typeof(ICommand));
    public static readonly BindableProperty DecrementCommandProperty = Create(nameof(DecrementCommand), typeof(ICommand));
    public static readonly BindableProperty DetailCommandProperty = Create(nameof(DetailCommand), typeof(ICommand));

    private static BindableProperty Create(string name, Type type) =>
        BindableProperty.Create(name, type, typeof(WarriorRecruitListView), propertyChanged: (b, _, _) => ((WarriorRecruitListView)b).Build());

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public string? HeaderText { get => (string?)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
    public ICommand? IncrementCommand { get => (ICommand?)GetValue(IncrementCommandProperty); set => SetValue(IncrementCommandProperty, value); }
    public ICommand? DecrementCommand { get => (ICommand?)GetValue(DecrementCommandProperty); set => SetValue(DecrementCommandProperty, value); }
    public ICommand? DetailCommand { get => (ICommand?)GetValue(DetailCommandProperty); set => SetValue(DetailCommandProperty, value); }

    private void Build()
    {
        var rows = new VerticalStackLayout { Spacing = 4 };
        // The template is created anew on each Build and captures the commands current at that
        // moment.
        BindableLayout.SetItemTemplate(rows, new DataTemplate(() =>
        {
            var label = new Label { VerticalOptions = LayoutOptions.Center };
            // Resolved by name against each item's context, so items need Label and Count
            // properties.
            label.SetBinding(Label.TextProperty, nameof(WarriorRecruitRow.Label));
            var count = new Label { VerticalOptions = LayoutOptions.Center };
            count.SetBinding(Label.TextProperty, nameof(WarriorRecruitRow.Count));
            return new HorizontalStackLayout { Spacing = 8, Children = { RowButton("ⓘ", DetailCommand), label, RowButton("−", DecrementCommand), count, RowButton("+", IncrementCommand) } };
        }));
        // A null ItemsSource gives no rows; a collection that raises change notifications keeps
        // the rows in step through BindableLayout.
        BindableLayout.SetItemsSource(rows, ItemsSource);
        // The header text is copied, not bound; it changes only through the rebuild that a
        // HeaderText change triggers.
        Content = new VerticalStackLayout { Spacing = 4, Children = { new Label { Text = HeaderText, FontAttributes = FontAttributes.Bold }, rows } };
    }

    private static Button RowButton(string text, ICommand? command)
    {
        var button = new Button { Text = text, Command = command, Style = null, BackgroundColor = Colors.Transparent };
        // "." binds to the row's binding context, so each command receives the row item itself.
        button.SetBinding(Button.CommandParameterProperty, ".");
        return button;
    }
}

/// <summary>
/// A recruit's kit in tabs (equipment, skills, spells, mutations, injuries): the chips of the chosen tab
/// and + to add one. A tab shows when its add command is set and can run for the recruit (Item); the
/// spells tab also rolls a spell. The add commands get Item, the chips' commands their item.
/// </summary>
public class RecruitSlotTabsView : ContentView
{
    /// <summary>
    /// Item is typed object; the other properties take Create's default of ICommand.
    /// </summary>
    public static readonly BindableProperty ItemProperty = Create(nameof(Item), typeof(object));
    public static readonly BindableProperty AddEquipmentCommandProperty = Create(nameof(AddEquipmentCommand));
    public static readonly BindableProperty RemoveEquipmentCommandProperty = Create(nameof(RemoveEquipmentCommand));
    public static readonly BindableProperty ShowEquipmentDetailCommandProperty = Create(nameof(ShowEquipmentDetailCommand));
    public static readonly BindableProperty AddSkillCommandProperty = Create(nameof(AddSkillCommand));
    public static readonly BindableProperty RemoveSkillCommandProperty = Create(nameof(RemoveSkillCommand));
    public static readonly BindableProperty ShowSkillDetailCommandProperty = Create(nameof(ShowSkillDetailCommand));
    public static readonly BindableProperty AddSpellCommandProperty = Create(nameof(AddSpellCommand));
    public static readonly BindableProperty RemoveSpellCommandProperty = Create(nameof(RemoveSpellCommand));
    public static readonly BindableProperty ShowSpellDetailCommandProperty = Create(nameof(ShowSpellDetailCommand));
    public static readonly BindableProperty ShowSpellRollDialogCommandProperty = Create(nameof(ShowSpellRollDialogCommand));
    public static readonly BindableProperty AddMutationCommandProperty = Create(nameof(AddMutationCommand));
    public static readonly BindableProperty RemoveMutationCommandProperty = Create(nameof(RemoveMutationCommand));
    public static readonly BindableProperty ShowMutationDetailCommandProperty = Create(nameof(ShowMutationDetailCommand));
    public static readonly BindableProperty AddInjuryCommandProperty = Create(nameof(AddInjuryCommand));
    public static readonly BindableProperty RemoveInjuryCommandProperty = Create(nameof(RemoveInjuryCommand));
    public static readonly BindableProperty ShowInjuryDetailCommandProperty = Create(nameof(ShowInjuryDetailCommand));

    /// <summary>
    /// Holds the List name of the last tab pressed. It survives rebuilds because Build reads it
    /// rather than resetting it.
    /// </summary>
    private string? _tab;

    private static BindableProperty Create(string name, Type? type = null) =>
        BindableProperty.Create(name, type ?? typeof(ICommand), typeof(RecruitSlotTabsView), propertyChanged: (b, _, _) => ((RecruitSlotTabsView)b).Build());

    public object? Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
    public ICommand? AddEquipmentCommand { get => (ICommand?)GetValue(AddEquipmentCommandProperty); set => SetValue(AddEquipmentCommandProperty, value); }
    public ICommand? RemoveEquipmentCommand { get => (ICommand?)GetValue(RemoveEquipmentCommandProperty); set => SetValue(RemoveEquipmentCommandProperty, value); }
    public ICommand? ShowEquipmentDetailCommand { get => (ICommand?)GetValue(ShowEquipmentDetailCommandProperty); set => SetValue(ShowEquipmentDetailCommandProperty, value); }
    public ICommand? AddSkillCommand { get => (ICommand?)GetValue(AddSkillCommandProperty); set => SetValue(AddSkillCommandProperty, value); }
    public ICommand? RemoveSkillCommand { get => (ICommand?)GetValue(RemoveSkillCommandProperty); set => SetValue(RemoveSkillCommandProperty, value); }
    public ICommand? ShowSkillDetailCommand { get => (ICommand?)GetValue(ShowSkillDetailCommandProperty); set => SetValue(ShowSkillDetailCommandProperty, value); }
    public ICommand? AddSpellCommand { get => (ICommand?)GetValue(AddSpellCommandProperty); set => SetValue(AddSpellCommandProperty, value); }
    public ICommand? RemoveSpellCommand { get => (ICommand?)GetValue(RemoveSpellCommandProperty); set => SetValue(RemoveSpellCommandProperty, value); }
    public ICommand? ShowSpellDetailCommand { get => (ICommand?)GetValue(ShowSpellDetailCommandProperty); set => SetValue(ShowSpellDetailCommandProperty, value); }
    public ICommand? ShowSpellRollDialogCommand { get => (ICommand?)GetValue(ShowSpellRollDialogCommandProperty); set => SetValue(ShowSpellRollDialogCommandProperty, value); }
    public ICommand? AddMutationCommand { get => (ICommand?)GetValue(AddMutationCommandProperty); set => SetValue(AddMutationCommandProperty, value); }
    public ICommand? RemoveMutationCommand { get => (ICommand?)GetValue(RemoveMutationCommandProperty); set => SetValue(RemoveMutationCommandProperty, value); }
    public ICommand? ShowMutationDetailCommand { get => (ICommand?)GetValue(ShowMutationDetailCommandProperty); set => SetValue(ShowMutationDetailCommandProperty, value); }
    public ICommand? AddInjuryCommand { get => (ICommand?)GetValue(AddInjuryCommandProperty); set => SetValue(AddInjuryCommandProperty, value); }
    public ICommand? RemoveInjuryCommand { get => (ICommand?)GetValue(RemoveInjuryCommandProperty); set => SetValue(RemoveInjuryCommandProperty, value); }
    public ICommand? ShowInjuryDetailCommand { get => (ICommand?)GetValue(ShowInjuryDetailCommandProperty); set => SetValue(ShowInjuryDetailCommandProperty, value); }

    private void Build()
    {
        (string Key, string List, ICommand? Add, ICommand? Remove, ICommand? Show)[] tabs =
        [
            ("TabEquipment", "Equipment", AddEquipmentCommand, RemoveEquipmentCommand, ShowEquipmentDetailCommand),
            ("TabSkills", "Skills", AddSkillCommand, RemoveSkillCommand, ShowSkillDetailCommand),
            ("TabSpells", "Spells", AddSpellCommand, RemoveSpellCommand, ShowSpellDetailCommand),
            ("TabMutations", "Mutations", AddMutationCommand, RemoveMutationCommand, ShowMutationDetailCommand),
            ("TabInjuries", "Injuries", AddInjuryCommand, RemoveInjuryCommand, ShowInjuryDetailCommand),
        ];
        // A tab shows only when Item is set, the tab's add command exists, and CanExecute(Item)
        // returns true. A null command gives null == true, which is false. This is checked only
        // during Build, so a later CanExecuteChanged alone does not add or remove tabs.
        var shown = tabs.Where(t => Item is not null && t.Add?.CanExecute(Item) == true).ToList();
        if (shown.Count == 0)
        {
            // With no runnable add command the whole view is empty.
            Content = null;
            return;
        }
        // When nothing matches, FirstOrDefault returns the default tuple with a null Key, so the
        // pattern fails and the first shown tab is used. For example, a remembered "Spells" whose
        // add command cannot run falls back to Equipment if that tab is shown.
        var tab = shown.FirstOrDefault(t => t.List == _tab) is { Key: not null } current ? current : shown[0];
        var strip = new HorizontalStackLayout();
        foreach (var t in shown)
            strip.Add(new TabToggleButton { Text = Strings.Get(t.Key), IsActive = t == tab, Command = new Command(() => { _tab = t.List; Build(); }) });
        var chips = new FlexLayout { Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap };
        BindableLayout.SetItemTemplate(chips, new DataTemplate(() =>
        {
            // Every chip shares the active tab's show and remove commands; its Item binds to its
            // own list element.
            var chip = new ChipView { Command = tab.Show, RemoveCommand = tab.Remove };
            chip.SetBinding(ChipView.ItemProperty, ".");
            return chip;
        }));
        // The path is the tab's List name on Item, so "Skills" reads Item.Skills. Because the
        // source is fixed to Item, the inherited BindingContext plays no part.
        chips.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(tab.List, source: Item));
        // Passes Item, the same argument the tab filter gave to CanExecute.
        var buttons = new HorizontalStackLayout { Spacing = 8, Children = { new Button { Text = "+", Command = tab.Add, CommandParameter = Item } } };
        // The roll button appears only on the spells tab, and only when a roll command is set.
        if (tab.List == "Spells" && ShowSpellRollDialogCommand is { } roll)
            buttons.Add(new Button { Text = Strings.Get("WarbandsRollSpell"), Command = roll, CommandParameter = Item });
        // Stacks the tab strip, the chips of the active tab, and the add buttons, top to bottom.
        Content = new VerticalStackLayout { Spacing = 4, Children = { new ScrollableTabStripView { Content = strip }, chips, buttons } };
    }
}
