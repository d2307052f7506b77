using System.Globalization;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Extensions;

/// <summary>
/// <c>{loc:Loc Key=X}</c> or <c>{loc:Loc X}</c>: a one-way binding to the text of X in <see cref="Strings"/>,
/// so the text follows a change of language.
/// </summary>
[ContentProperty(nameof(Key))]
public class LocExtension : IMarkupExtension<BindingBase>, IValueConverter
{
    public string Key { get; set; } = "";

    /// <summary>The culture to look the key up in; null means the app's current language.</summary>
    protected virtual CultureInfo? ResolveCulture() => null;

    public BindingBase ProvideValue(IServiceProvider serviceProvider) =>
        new Binding($"[{Key}]", BindingMode.OneWay, this, source: Strings.Instance);

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

    object? IValueConverter.Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        ResolveCulture() is { } c ? Strings.Get(Key, c) : value;

    object? IValueConverter.ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
