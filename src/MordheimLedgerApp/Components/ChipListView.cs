/*
 * Rebuilds its whole layout from scratch whenever any of its properties changes. For an observable
 * ItemsSource, it also rebuilds whenever the collection changes. Build creates a header and a
 * wrapping row of ChipView controls, passes the icon and commands on to each chip, and adds
 * optional move buttons and a final add button. The shared Create helper wires every property to
 * the same handler, which also moves the collection subscription from the old source to the new
 * one.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;

namespace MordheimLedgerApp.Components;

/// <summary>
/// A titled section of chips, one per item of ItemsSource; hidden when empty unless AlwaysShowSection.
/// AddCommand shows a + button; RemoveCommand an × on each chip; MoveCommand a ⇄ after each chip.
/// </summary>
public class ChipListView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable));
    public static readonly BindableProperty CommandProperty = Create(nameof(Command), typeof(ICommand));
    public static readonly BindableProperty AddCommandProperty = Create(nameof(AddCommand), typeof(ICommand));
    public static readonly BindableProperty RemoveCommandProperty = Create(nameof(RemoveCommand), typeof(ICommand));
    public static readonly BindableProperty MoveCommandProperty = Create(nameof(MoveCommand), typeof(ICommand));
    public static readonly BindableProperty HeaderTextProperty = Create(nameof(HeaderText), typeof(string));
    /// <summary>
    /// The two properties with defaults are these: a 12-point header, and a section that is hidden
    /// when empty.
    /// </summary>
    public static readonly BindableProperty HeaderFontSizeProperty = Create(nameof(HeaderFontSize), typeof(double), 12d);
    public static readonly BindableProperty HeaderTextColorProperty = Create(nameof(HeaderTextColor), typeof(Color));
    public static readonly BindableProperty IconGlyphProperty = Create(nameof(IconGlyph), typeof(string));
    public static readonly BindableProperty IconFontFamilyProperty = Create(nameof(IconFontFamily), typeof(string));
    public static readonly BindableProperty AlwaysShowSectionProperty = Create(nameof(AlwaysShowSection), typeof(bool), false);

    /// <summary>
    /// Every bindable property here is made through this helper, so a change to any of them
    /// triggers Build.
    /// </summary>
    private static BindableProperty Create(string name, Type type, object? fallback = null) =>
        BindableProperty.Create(name, type, typeof(ChipListView), fallback, propertyChanged: (b, old, value) =>
        {
            var view = (ChipListView)b;
            // Unsubscribes from the old source so a replaced collection no longer rebuilds this
            // view.
            if (name == nameof(ItemsSource) && old is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= view.OnItemsChanged;
            // Only observable collections keep the chips in step with later adds and removes; a
            // plain list is read once per Build.
            if (value is INotifyCollectionChanged items && name == nameof(ItemsSource)) items.CollectionChanged += view.OnItemsChanged;
            view.Build();
        });

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public ICommand? AddCommand { get => (ICommand?)GetValue(AddCommandProperty); set => SetValue(AddCommandProperty, value); }
    public ICommand? RemoveCommand { get => (ICommand?)GetValue(RemoveCommandProperty); set => SetValue(RemoveCommandProperty, value); }
    public ICommand? MoveCommand { get => (ICommand?)GetValue(MoveCommandProperty); set => SetValue(MoveCommandProperty, value); }
    public string? HeaderText { get => (string?)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
    public double HeaderFontSize { get => (double)GetValue(HeaderFontSizeProperty); set => SetValue(HeaderFontSizeProperty, value); }
    public Color? HeaderTextColor { get => (Color?)GetValue(HeaderTextColorProperty); set => SetValue(HeaderTextColorProperty, value); }
    public string? IconGlyph { get => (string?)GetValue(IconGlyphProperty); set => SetValue(IconGlyphProperty, value); }
    public string? IconFontFamily { get => (string?)GetValue(IconFontFamilyProperty); set => SetValue(IconFontFamilyProperty, value); }
    public bool AlwaysShowSection { get => (bool)GetValue(AlwaysShowSectionProperty); set => SetValue(AlwaysShowSectionProperty, value); }

    private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => Build();

    private void Build()
    {
        // A null source counts as empty. The items are copied once, so the count and the chips
        // come from the same pass.
        var items = ItemsSource?.Cast<object>().ToList() ?? [];
        var header = new Label { Text = HeaderText, FontSize = HeaderFontSize, FontAttributes = FontAttributes.Bold };
        // An explicit colour wins; otherwise the header uses the muted text colour from the theme
        // resource.
        if (HeaderTextColor is { } color) header.TextColor = color;
        else header.SetDynamicResource(Label.TextColorProperty, "AppTextMuted");
        var chips = new FlexLayout { Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap };
        foreach (var item in items)
        {
            // Chips receive this view's commands and icon as plain values, not bindings, so a
            // later change to them rebuilds every chip.
            chips.Add(new ChipView { Item = item, IconGlyph = IconGlyph, IconFontFamily = IconFontFamily, Command = Command, RemoveCommand = RemoveCommand });
            // The move button follows its chip and sends the same item as its parameter.
            if (MoveCommand is { } move)
                chips.Add(new Button { Text = "⇄", Command = move, CommandParameter = item, BackgroundColor = Colors.Transparent });
        }
        if (AddCommand is { } add)
            chips.Add(new Button { Text = "+", Command = add, BackgroundColor = Colors.Transparent });
        Content = new VerticalStackLayout { Spacing = 4, Children = { header, chips } };
        // Shown when there are items, when forced, or when an add button exists, so an empty list
        // with AddCommand still shows its +. An empty list with neither stays hidden.
        Content.IsVisible = items.Count > 0 || AlwaysShowSection || AddCommand is not null;
    }
}
