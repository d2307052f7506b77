/*
 * Value converters for bindings. Two of them map members of library enums to glyph strings for the
 * RpgAwesome font and return null for any other value, so the target shows nothing. The third maps
 * a boolean to an opacity. All are one-way, so only the source-to-target direction exists.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Converters;

/// <summary>An equipment category's RpgAwesome glyph.</summary>
public class EquipmentCategoryIconConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value switch
    {
        EquipmentCategory.CloseCombat => "\uea58",
        EquipmentCategory.Missile => "\ue9ab",
        EquipmentCategory.Blackpowder => "\uea1a",
        EquipmentCategory.Armour => "\uea43",
        EquipmentCategory.Animal => "\uea72",
        EquipmentCategory.Miscellaneous => "\ueaa1",
        _ => null,
    };
}

/// <summary>A skill category's RpgAwesome glyph.</summary>
public class SkillCategoryIconConverter : OneWayConverter
{
    /// <summary>
    /// CloseCombat and Combat return the same glyph string, as do Missile and Shooting, so those
    /// categories look alike on screen.
    /// </summary>
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value switch
    {
        SkillCategory.Combat => "\uea58",
        SkillCategory.Shooting => "\ue9ab",
        SkillCategory.Academic => "\ue947",
        SkillCategory.Strength => "\ue982",
        SkillCategory.Speed => "\ue92d",
        _ => null,
    };
}

/// <summary>Full opacity when true, dimmed when false.</summary>
public class BoolToOpacityConverter : OneWayConverter
{
    /// <summary>
    /// Only a boxed true gives full opacity; false, null or any non-bool value gives the dimmed
    /// 0.35.
    /// </summary>
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is true ? 1.0 : 0.35;
}
