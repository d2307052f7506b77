// Stand-in for CommunityToolkit.Maui's converters (the package is not served here): only the four the app uses.
using System.Globalization;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Converters")]

namespace CommunityToolkit.Maui.Converters;

/// <summary>A one-way converter that can also be written inline as a markup extension.</summary>
public abstract class OneWayConverter : IValueConverter, IMarkupExtension<IValueConverter>
{
    public abstract object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);

    public virtual object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();

    public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
}

public class InvertedBoolConverter : OneWayConverter
{
    /// <summary>
    /// A null or non-bool value gives true in this stub; the toolkit's InvertedBoolConverter throws
    /// on a value that is not a bool.
    /// </summary>
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;

    public override object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;
}

public class IsNotNullConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not null;
}

public class IsStringNotNullOrEmptyConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        !string.IsNullOrEmpty(value as string);
}

public class BoolToObjectConverter : OneWayConverter
{
    public object? TrueObject { get; set; }
    public object? FalseObject { get; set; }

    /// <summary>
    /// A null or non-bool value gives FalseObject in this stub, where the toolkit's converter
    /// throws instead.
    /// </summary>
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is true ? TrueObject : FalseObject;
}
