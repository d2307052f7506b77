/*
 * Rebuilds a row of stat cells on every change to Item, IsEditable or the font sizes. The first
 * cell is movement, bound to this view's MovementText. Then, if Item implements IHasStats with
 * non-null Stats, there is one cell per name in Stats, bound to the property of that name on the
 * stats object. Each cell puts a muted abbreviation over either a one-way label or, when
 * IsEditable, an entry with a two-way binding that writes edits back to the source.
 */
using MordheimLedgerApp.Core.Interfaces;

namespace MordheimLedgerApp.Components;

/// <summary>
/// A stat line as a row of abbreviation/value cells. Movement shows MovementText; with IsEditable the
/// values are entries written back to the stat line (movement as text, two-way).
/// </summary>
public class StatRowView : ContentView
{
    /// <summary>
    /// These names double as binding paths on the stats object and must match its property names.
    /// "Save" is displayed as "Sv".
    /// </summary>
    private static readonly string[] Stats = ["WS", "BS", "S", "T", "W", "I", "A", "Ld", "Save"];

    public static readonly BindableProperty ItemProperty = Create(nameof(Item), typeof(object), null);
    /// <summary>
    /// Has no rebuild callback: the movement cell binds to this property directly, so its value
    /// changes without rebuilding the row.
    /// </summary>
    public static readonly BindableProperty MovementTextProperty = BindableProperty.Create(nameof(MovementText), typeof(string), typeof(StatRowView), null, BindingMode.TwoWay);
    public static readonly BindableProperty IsEditableProperty = Create(nameof(IsEditable), typeof(bool), false);
    public static readonly BindableProperty AbbrFontSizeProperty = Create(nameof(AbbrFontSize), typeof(double), 11d);
    public static readonly BindableProperty ValueFontSizeProperty = Create(nameof(ValueFontSize), typeof(double), 14d);

    private static BindableProperty Create(string name, Type type, object? fallback) =>
        BindableProperty.Create(name, type, typeof(StatRowView), fallback, propertyChanged: (b, _, _) => ((StatRowView)b).Build());

    public object? Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
    public string? MovementText { get => (string?)GetValue(MovementTextProperty); set => SetValue(MovementTextProperty, value); }
    public bool IsEditable { get => (bool)GetValue(IsEditableProperty); set => SetValue(IsEditableProperty, value); }
    public double AbbrFontSize { get => (double)GetValue(AbbrFontSizeProperty); set => SetValue(AbbrFontSizeProperty, value); }
    public double ValueFontSize { get => (double)GetValue(ValueFontSizeProperty); set => SetValue(ValueFontSizeProperty, value); }

    private void Build()
    {
        var row = new HorizontalStackLayout { Spacing = 8 };
        row.Add(Cell("M", nameof(MovementText), this));
        // If Item is not IHasStats, or its Stats is null, only the movement cell is shown.
        if (Item is IHasStats { Stats: { } stats })
            foreach (var stat in Stats)
                row.Add(Cell(stat == "Save" ? "Sv" : stat, stat, stats));
        Content = row;
    }

    private VerticalStackLayout Cell(string abbreviation, string path, object source)
    {
        // In editable mode the placeholder shows the abbreviation while the entry is empty.
        View value = IsEditable ? new Entry { FontSize = ValueFontSize, Placeholder = abbreviation } : new Label { FontSize = ValueFontSize, HorizontalOptions = LayoutOptions.Center };
        // The mode follows IsEditable, so only entries write back into the stats object or
        // MovementText.
        value.SetBinding(IsEditable ? Entry.TextProperty : Label.TextProperty, new Binding(path, IsEditable ? BindingMode.TwoWay : BindingMode.OneWay, source: source));
        var label = new Label { Text = abbreviation, FontSize = AbbrFontSize, HorizontalOptions = LayoutOptions.Center };
        // A dynamic resource, so a palette change recolours the abbreviations without a rebuild.
        label.SetDynamicResource(Label.TextColorProperty, "AppTextMuted");
        return new VerticalStackLayout { label, value };
    }
}
