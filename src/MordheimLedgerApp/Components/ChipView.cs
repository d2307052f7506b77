/*
 * Draws one chip and rebuilds it on any property change. A template, when set, supplies content
 * bound to Item. Otherwise the chip is an optional icon and a button showing the name. An optional
 * remove button goes last, and everything sits inside a border styled from app resources.
 */
using System.Windows.Input;

namespace MordheimLedgerApp.Components;

/// <summary>
/// One library entry as a chip: its icon and name (or NameOverride, or ItemTemplate's content);
/// tapping runs Command with the item, × runs RemoveCommand (hidden when null).
/// </summary>
public class ChipView : ContentView
{
    public static readonly BindableProperty ItemProperty = Create(nameof(Item), typeof(object));
    public static readonly BindableProperty IconGlyphProperty = Create(nameof(IconGlyph), typeof(string));
    public static readonly BindableProperty IconFontFamilyProperty = Create(nameof(IconFontFamily), typeof(string));
    public static readonly BindableProperty CommandProperty = Create(nameof(Command), typeof(ICommand));
    public static readonly BindableProperty RemoveCommandProperty = Create(nameof(RemoveCommand), typeof(ICommand));
    public static readonly BindableProperty NameOverrideProperty = Create(nameof(NameOverride), typeof(string));
    public static readonly BindableProperty ItemTemplateProperty = Create(nameof(ItemTemplate), typeof(DataTemplate));
    public static readonly BindableProperty HorizontalContentAlignmentProperty = Create(nameof(HorizontalContentAlignment), typeof(string));

    /// <summary>
    /// Every property is created with the same handler, so setting several in a row builds the chip
    /// once per setter.
    /// </summary>
    private static BindableProperty Create(string name, Type type) =>
        BindableProperty.Create(name, type, typeof(ChipView), propertyChanged: (b, _, _) => ((ChipView)b).Build());

    public object? Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
    public string? IconGlyph { get => (string?)GetValue(IconGlyphProperty); set => SetValue(IconGlyphProperty, value); }
    public string? IconFontFamily { get => (string?)GetValue(IconFontFamilyProperty); set => SetValue(IconFontFamilyProperty, value); }
    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public ICommand? RemoveCommand { get => (ICommand?)GetValue(RemoveCommandProperty); set => SetValue(RemoveCommandProperty, value); }
    public string? NameOverride { get => (string?)GetValue(NameOverrideProperty); set => SetValue(NameOverrideProperty, value); }
    public DataTemplate? ItemTemplate { get => (DataTemplate?)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
    public string? HorizontalContentAlignment { get => (string?)GetValue(HorizontalContentAlignmentProperty); set => SetValue(HorizontalContentAlignmentProperty, value); }

    private void Build()
    {
        var chip = new HorizontalStackLayout { Spacing = 4 };
        // A template that does not produce a View is ignored, and the default name button is built
        // instead.
        if (ItemTemplate?.CreateContent() is View templated)
        {
            // The template content binds to the item itself, not to this view.
            templated.BindingContext = Item;
            chip.Add(templated);
        }
        else
        {
            var name = new Button { Command = Command, CommandParameter = Item, Style = null, BackgroundColor = Colors.Transparent };
            // Text comes from NameOverride first, then from Item when it is a string. For example,
            // Item "Leader" with no override shows "Leader".
            if (NameOverride is { } text || (text = Item as string) is not null)
                name.Text = text;
            else
                name.SetBinding(Button.TextProperty, new Binding("Name", source: Item));
            if (IconGlyph is { } glyph)
                chip.Add(new Label { Text = glyph, FontFamily = IconFontFamily ?? "FontAwesome", VerticalOptions = LayoutOptions.Center });
            chip.Add(name);
        }
        if (RemoveCommand is { } remove)
            chip.Add(new Button { Text = "×", Command = remove, CommandParameter = Item, BackgroundColor = Colors.Transparent });
        // Looks up ChipBorderStyle in the app resources on each build. If the style is absent or
        // there is no current application, the border has no style.
        Content = new Border { Style = Application.Current?.Resources.TryGetValue("ChipBorderStyle", out var style) == true ? (Style)style : null, Content = chip };
    }
}
