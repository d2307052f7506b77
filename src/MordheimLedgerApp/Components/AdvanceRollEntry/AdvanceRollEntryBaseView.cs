/*
 * Builds a roll entry layout in code: a label, a 2D6 entry with a Roll button beside it, the
 * result, a D6 entry and a picker that each show only when needed, and an error line. Every
 * control binds by name to whatever object is set as Entry, which becomes the content's binding
 * context.
 */
namespace MordheimLedgerApp.Components.AdvanceRollEntry;

/// <summary>
/// The roll of an advance entry (Features.Warbands.EndOfGame.AdvanceRollEntry): its label, the 2D6
/// typed or rolled, the result, then the D6 or the choice that settles it, and its error.
/// </summary>
public class AdvanceRollEntryBaseView : ContentView
{
    /// <summary>
    /// Entry is typed as object, so any entry with the bound names fits. Setting it replaces the
    /// binding context of the built content, not of the view itself.
    /// </summary>
    public static readonly BindableProperty EntryProperty = BindableProperty.Create(nameof(Entry), typeof(object), typeof(AdvanceRollEntryBaseView),
        propertyChanged: (b, _, entry) => ((AdvanceRollEntryBaseView)b).Content.BindingContext = entry);

    public object? Entry { get => GetValue(EntryProperty); set => SetValue(EntryProperty, value); }

    public AdvanceRollEntryBaseView()
    {
        // Named in full because the view's own Entry property hides the control type.
        var roll = new Microsoft.Maui.Controls.Entry();
        roll.SetBinding(Microsoft.Maui.Controls.Entry.TextProperty, new Binding("Roll"));
        roll.SetBinding(Microsoft.Maui.Controls.Entry.PlaceholderProperty, new Binding("RollPlaceholder"));
        var button = new Button { Text = "Roll" };
        button.SetBinding(Button.CommandProperty, new Binding("AutoRollCommand"));
        var subRoll = new Microsoft.Maui.Controls.Entry { Placeholder = "D6" };
        subRoll.SetBinding(Microsoft.Maui.Controls.Entry.TextProperty, new Binding("SubRoll"));
        subRoll.SetBinding(IsVisibleProperty, new Binding("HasSubRoll"));
        var choice = new Picker();
        choice.SetBinding(Picker.ItemsSourceProperty, new Binding("Choices"));
        choice.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedChoice"));
        choice.SetBinding(IsVisibleProperty, new Binding("HasChoice"));
        var error = Text("Error");
        error.SetDynamicResource(Label.TextColorProperty, "AppDanger");
        Content = new VerticalStackLayout
        {
            Spacing = 4,
            Children = { Text("Label"), new Grid { ColumnDefinitions = { new(GridLength.Star), new(GridLength.Auto) }, ColumnSpacing = 8, Children = { roll, button } }, Text("ResultText"), subRoll, choice, error },
        };
        // Puts the button in the auto-sized second column; the roll entry stays in column 0 and
        // takes the rest of the width.
        Grid.SetColumn(button, 1);
    }

    private static Label Text(string path)
    {
        var label = new Label();
        label.SetBinding(Label.TextProperty, path);
        return label;
    }
}
