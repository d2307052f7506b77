using System.Globalization;
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Converters;

/// <summary>An exploration find's item category to the items it offers; the parameter is a provider of EndOfGameSearchableProviders.</summary>
public class EquipmentItemsByCategoryConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is EquipmentCategory category && parameter is Func<EquipmentCategory, IEnumerable<EquipmentItem>> items ? items(category).ToList() : null;
}

/// <summary>An equipment item to its category.</summary>
public class EquipmentItemCategoryConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => (value as EquipmentItem)?.Category;
}
