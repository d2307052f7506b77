/*
 * Three small views used on the library screens. The tab button restyles itself whenever IsActive
 * changes, making its text bold and switching it to a themed text colour. The strip wraps any
 * content it is given in a horizontal scroll view with no visible bar. The image view rebuilds its
 * child each time one of its three string properties is set.
 */
namespace MordheimLedgerApp.Components;

/// <summary>A tab of a tab strip: a flat button drawn in the accent colour while IsActive.</summary>
public class TabToggleButton : Button
{
    /// <summary>
    /// The callback runs only when the value actually changes, so the constructor calls
    /// Apply(false) itself to style the default state.
    /// </summary>
    public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(TabToggleButton), false,
        propertyChanged: (b, _, v) => ((TabToggleButton)b).Apply((bool)v));

    public TabToggleButton()
    {
        BackgroundColor = Colors.Transparent;
        Apply(false);
    }

    public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }

    private void Apply(bool active)
    {
        FontAttributes = active ? FontAttributes.Bold : FontAttributes.None;
        // SetDynamicResource keeps the text colour linked to the resource key, so replacing
        // AppAccent or AppTextMuted in the resources restyles existing tabs without setting
        // IsActive again.
        SetDynamicResource(TextColorProperty, active ? "AppAccent" : "AppTextMuted");
    }
}

/// <summary>A horizontal strip of tabs that scrolls when it is wider than the dialog.</summary>
public class ScrollableTabStripView : ContentView
{
    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Setting Content here re-enters this handler with the ScrollView as the new content; the
        // 'not ScrollView' test stops that second pass from wrapping it again, and it also leaves
        // content that is already a ScrollView untouched.
        if (propertyName == ContentProperty.PropertyName && Content is { } strip and not ScrollView)
            Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, HorizontalScrollBarVisibility = ScrollBarVisibility.Never, Content = strip };
    }
}

/// <summary>An entry's picture, or its glyph when it has none.</summary>
public class LibraryItemImageView : ContentView
{
    public static readonly BindableProperty ImagePathProperty = Create(nameof(ImagePath));
    public static readonly BindableProperty DefaultGlyphProperty = Create(nameof(DefaultGlyph));
    public static readonly BindableProperty FontFamilyProperty = Create(nameof(FontFamily));

    /// <summary>
    /// All three properties share this callback, so Build runs after each single change; setting
    /// the three properties in turn creates three images, and only the last one stays.
    /// </summary>
    private static BindableProperty Create(string name) =>
        BindableProperty.Create(name, typeof(string), typeof(LibraryItemImageView), propertyChanged: (b, _, _) => ((LibraryItemImageView)b).Build());

    public string? ImagePath { get => (string?)GetValue(ImagePathProperty); set => SetValue(ImagePathProperty, value); }
    public string? DefaultGlyph { get => (string?)GetValue(DefaultGlyphProperty); set => SetValue(DefaultGlyphProperty, value); }
    public string? FontFamily { get => (string?)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

    /// <summary>
    /// A null or empty path falls back to a grey font glyph, using FontAwesome as the family when
    /// FontFamily is null; otherwise the path string itself becomes the image source.
    /// </summary>
    private void Build() => Content = string.IsNullOrEmpty(ImagePath)
        ? new Image { Source = new FontImageSource { Glyph = DefaultGlyph, FontFamily = FontFamily ?? "FontAwesome", Color = Colors.Gray } }
        : new Image { Source = ImagePath };
}
