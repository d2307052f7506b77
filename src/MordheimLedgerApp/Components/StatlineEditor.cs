using MordheimLedgerApp.Core.Interfaces;

namespace MordheimLedgerApp.Components;

/// <summary>The stat line of Item as entries, movement left out (the forms edit it apart).</summary>
public class StatlineEditor : ContentView
{
    public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(object), typeof(StatlineEditor),
        propertyChanged: (b, _, v) => ((StatlineEditor)b).Content = v is IHasStats { Stats: { } stats } ? Row(stats) : null);

    public object? Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }

    private static HorizontalStackLayout Row(object stats)
    {
        var row = new HorizontalStackLayout { Spacing = 6 };
        foreach (var stat in new[] { "WS", "BS", "S", "T", "W", "I", "A", "Ld", "Save" })
        {
            var entry = new Entry { Placeholder = stat, Keyboard = Keyboard.Numeric };
            entry.SetBinding(Entry.TextProperty, new Binding(stat, BindingMode.TwoWay, source: stats));
            row.Add(new VerticalStackLayout { new Label { Text = stat, FontSize = 11 }, entry });
        }
        return row;
    }
}

/// <summary>An animal's stat line (its movement is edited apart).</summary>
public class AnimalProfileEditor : StatlineEditor;

/// <summary>An editable stat row with the movement as text (MovementInput, two-way).</summary>
public class CharacteristicsEditor : StatRowView
{
    public static readonly BindableProperty MovementInputProperty = MovementTextProperty;

    public CharacteristicsEditor() => IsEditable = true;

    public string? MovementInput { get => MovementText; set => MovementText = value; }
}

/// <summary>A chip list to edit: a chip opens its details (ShowDetailCommand), × removes it, + adds one.</summary>
public class ChipListEditor : ChipListView
{
    public static readonly BindableProperty ShowDetailCommandProperty = CommandProperty;

    public System.Windows.Input.ICommand? ShowDetailCommand { get => Command; set => Command = value; }
}

/// <summary>An item carried several times, as one chip: "Dagger ×2".</summary>
public class EquipmentQuantityChip(Core.Models.Library.EquipmentItem item, int quantity)
{
    public Core.Models.Library.EquipmentItem Item { get; } = item;
    public int Quantity { get; } = quantity;
    public Core.Models.Library.EquipmentCategory Category => Item.Category;
    public string Name => Quantity > 1 ? $"{Item.Name} ×{Quantity}" : Item.Name;

    public static List<EquipmentQuantityChip> Group(IEnumerable<Core.Models.Library.EquipmentItem> items) =>
        [.. items.GroupBy(i => i).Select(g => new EquipmentQuantityChip(g.Key, g.Count()))];
}
