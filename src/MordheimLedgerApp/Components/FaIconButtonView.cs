/*
 * Wraps a single Button and forwards each bindable property to it. Create registers, for every
 * property, a propertyChanged callback that passes the inner button and the new value to an apply
 * action, which writes the matching Button or VisualElement property. The callback runs only when
 * a value changes, so the inner button starts from its own initializer values. That is why the
 * field sets FontFamily itself, matching the IconFont default. The view stores nothing else: the
 * inner button holds every forwarded value.
 */
using System.Windows.Input;

namespace MordheimLedgerApp.Components;

/// <summary>A borderless button showing one icon glyph (FontAwesome unless IconFont says otherwise).</summary>
public class FaIconButtonView : ContentView
{
    public static readonly BindableProperty IconProperty = Create(nameof(Icon), typeof(string), "", (v, b) => v.SetValue(Button.TextProperty, b));
    public static readonly BindableProperty IconSizeProperty = Create(nameof(IconSize), typeof(double), 16d, (v, b) => v.SetValue(Button.FontSizeProperty, b));
    public static readonly BindableProperty IconFontProperty = Create(nameof(IconFont), typeof(string), "FontAwesome", (v, b) => v.SetValue(Button.FontFamilyProperty, b));
    /// <summary>
    /// -1 is MAUI's "no size request", so the button sizes itself until a width is given. The value
    /// lands on the inner button's WidthRequest, not on this view's.
    /// </summary>
    public static readonly BindableProperty ButtonWidthRequestProperty = Create(nameof(ButtonWidthRequest), typeof(double), -1d, (v, b) => v.SetValue(WidthRequestProperty, b));
    public static readonly BindableProperty ButtonHeightRequestProperty = Create(nameof(ButtonHeightRequest), typeof(double), -1d, (v, b) => v.SetValue(HeightRequestProperty, b));
    public static readonly BindableProperty CommandProperty = Create(nameof(Command), typeof(ICommand), null, (v, b) => v.SetValue(Button.CommandProperty, b));
    public static readonly BindableProperty CommandParameterProperty = Create(nameof(CommandParameter), typeof(object), null, (v, b) => v.SetValue(Button.CommandParameterProperty, b));
    /// <summary>
    /// The tooltip goes to the inner button through the ToolTipProperties attached property, not
    /// through a Button property.
    /// </summary>
    public static readonly BindableProperty TooltipProperty = Create(nameof(Tooltip), typeof(string), null, (v, b) => ToolTipProperties.SetText(v, b));

    /// <summary>
    /// The only child; every apply action writes to this instance. FontFamily is preset because the
    /// IconFont default never reaches the button through the callback.
    /// </summary>
    private readonly Button _button = new() { BackgroundColor = Colors.Transparent, Padding = 0, FontFamily = "FontAwesome" };

    public FaIconButtonView() => Content = _button;

    /// <summary>
    /// apply gets the inner button and the new value; the old value is discarded.
    /// </summary>
    private static BindableProperty Create(string name, Type type, object? fallback, Action<Button, object?> apply) =>
        BindableProperty.Create(name, type, typeof(FaIconButtonView), fallback, propertyChanged: (b, _, v) => apply(((FaIconButtonView)b)._button, v));

    public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
    public double IconSize { get => (double)GetValue(IconSizeProperty); set => SetValue(IconSizeProperty, value); }
    public string IconFont { get => (string)GetValue(IconFontProperty); set => SetValue(IconFontProperty, value); }
    public double ButtonWidthRequest { get => (double)GetValue(ButtonWidthRequestProperty); set => SetValue(ButtonWidthRequestProperty, value); }
    public double ButtonHeightRequest { get => (double)GetValue(ButtonHeightRequestProperty); set => SetValue(ButtonHeightRequestProperty, value); }
    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    public string? Tooltip { get => (string?)GetValue(TooltipProperty); set => SetValue(TooltipProperty, value); }
}
