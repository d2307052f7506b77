namespace MordheimLedgerApp.Components;

/// <summary>A titled single chip (e.g. a warrior's animal): a chip list of its one item, hidden when there is none.</summary>
public class ChipItemView : ChipListView
{
    public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(object), typeof(ChipItemView),
        propertyChanged: (b, _, item) => ((ChipItemView)b).ItemsSource = item is null ? null : new[] { item });

    public object? Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
}
