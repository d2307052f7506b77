/*
 * Defines three fixed palettes and a picker for them. Palette.Find turns a stored name into a
 * palette, and Apply writes that palette's colours into the application's resource keys that views
 * read through DynamicResource. The picker shows one accent-coloured button per palette; pressing
 * one sets SelectedPalette, whose two-way binding carries the choice outward. Its change callback
 * re-runs Mark to put a check mark on the chosen button. The picker itself never calls Apply.
 */
namespace MordheimLedgerApp.Components.PalettePicker;

/// <summary>A colour palette: the values it gives the app's DynamicResource colour keys.</summary>
public record Palette(string Name, string Background, string Surface, string Accent, string Text, string TextMuted, string Border)
{
    public static IReadOnlyList<Palette> All { get; } =
    [
        new("Mordheim", "#17151A", "#241F26", "#7FA34F", "#E8E4D8", "#948C7E", "#35303A"),
        new("Crimson", "#1A1214", "#2A1C1F", "#B0413E", "#EDE3DC", "#9C8A84", "#3D2A2D"),
        new("Parchment", "#F2E8D5", "#FFF8EA", "#8B5A2B", "#2B2118", "#6B5E4E", "#CDBFA6"),
    ];

    /// <summary>
    /// A null or unknown name falls back to the first entry, "Mordheim", so lookup always yields a
    /// palette.
    /// </summary>
    public static Palette Find(string? name) => All.FirstOrDefault(p => p.Name == name) ?? All[0];

    /// <summary>Replaces the app's colour keys, so every DynamicResource use follows.</summary>
    public void Apply()
    {
        // Reading Resources throws when there is no current Application.
        var resources = Application.Current!.Resources;
        resources["AppBackground"] = Color.FromArgb(Background);
        resources["AppSurface"] = Color.FromArgb(Surface);
        resources["AppAccent"] = Color.FromArgb(Accent);
        resources["AppText"] = Color.FromArgb(Text);
        resources["AppTextMuted"] = Color.FromArgb(TextMuted);
        resources["AppBorder"] = Color.FromArgb(Border);
    }
}

/// <summary>One button per palette; the chosen one is marked and written back to SelectedPalette.</summary>
public class PalettePickerView : ContentView
{
    public static readonly BindableProperty SelectedPaletteProperty = BindableProperty.Create(nameof(SelectedPalette), typeof(Palette),
        typeof(PalettePickerView), null, BindingMode.TwoWay, propertyChanged: (b, _, _) => ((PalettePickerView)b).Mark());

    private readonly HorizontalStackLayout _buttons = new() { Spacing = 8, HorizontalOptions = LayoutOptions.Center };

    public PalettePickerView()
    {
        foreach (var palette in Palette.All)
            _buttons.Add(new Button { BackgroundColor = Color.FromArgb(palette.Accent), Command = new Command(() => SelectedPalette = palette) });
        Content = _buttons;
        // propertyChanged does not fire for the null default, so the names are written here once
        // before any selection.
        Mark();
    }

    public Palette? SelectedPalette
    {
        get => (Palette?)GetValue(SelectedPaletteProperty);
        set => SetValue(SelectedPaletteProperty, value);
    }

    private void Mark()
    {
        // Button i matches palette i because the buttons were added in Palette.All order and
        // nothing else enters _buttons. Record equality compares values, so choosing Crimson turns
        // that button's text into "✓ Crimson" and leaves the others as plain names.
        for (var i = 0; i < Palette.All.Count; i++)
            ((Button)_buttons[i]).Text = (Palette.All[i] == SelectedPalette ? "✓ " : "") + Palette.All[i].Name;
    }
}
