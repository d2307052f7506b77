using System.Collections;

namespace MordheimLedgerApp.Features.Warbands.Shared.Components;

/// <summary>
/// A find of an exploration result: its text, and when it asks for an item a picker of the items
/// offered (or of the blessed ones) with the chosen item's details. The icon, image and item-type
/// values are taken but not shown. A picker's choice is written back; the null it writes when its
/// items change or it is taken down is not.
/// </summary>
public class ModalEquipmentChoiceRowView : ContentView
{
    private readonly Label _text = new(), _details = new() { FontSize = 12 }, _blessedDetails = new() { FontSize = 12 };
    private readonly Picker _items = new(), _blessed = new();

    public static readonly BindableProperty OutcomeDisplayTextProperty = Create("OutcomeDisplayText", (v, x) => v._text.Text = x as string),
        RequiresSelectionProperty = Create("RequiresSelection", (v, x) => v._items.IsVisible = v._details.IsVisible = x is true),
        ShowBlessedPickerProperty = Create("ShowBlessedPicker", (v, x) => v._blessed.IsVisible = v._blessedDetails.IsVisible = x is true),
        SelectedItemProperty = Create("SelectedItem", (v, x) => v._items.SelectedItem = x, BindingMode.TwoWay),
        SelectedBlessedItemProperty = Create("SelectedBlessedItem", (v, x) => v._blessed.SelectedItem = x, BindingMode.TwoWay),
        AvailableItemsProperty = Create("AvailableItems", (v, x) => (v._items.ItemsSource, v._items.SelectedItem) = (x as IList, v.GetValue(SelectedItemProperty))),
        AvailableBlessedItemsProperty = Create("AvailableBlessedItems", (v, x) => (v._blessed.ItemsSource, v._blessed.SelectedItem) = (x as IList, v.GetValue(SelectedBlessedItemProperty))),
        SelectedItemDetailsProperty = Create("SelectedItemDetails", (v, x) => v._details.Text = x as string),
        SelectedBlessedItemDetailsProperty = Create("SelectedBlessedItemDetails", (v, x) => v._blessedDetails.Text = x as string),
        OutcomeIconCircleGlyphProperty = Create("OutcomeIconCircleGlyph"), IsBlessedRequiredProperty = Create("IsBlessedRequired"),
        ReferenceImageStreamProperty = Create("ReferenceImageStream"), ReferenceImageUrlProperty = Create("ReferenceImageUrl"),
        AvailableItemTypeProperty = Create("AvailableItemType"), AvailableBlessedItemTypeProperty = Create("AvailableBlessedItemType");

    public ModalEquipmentChoiceRowView()
    {
        _items.IsVisible = _details.IsVisible = _blessed.IsVisible = _blessedDetails.IsVisible = false;
        _items.SelectedIndexChanged += (_, _) => { if (_items.SelectedItem is { } item) SetValue(SelectedItemProperty, item); };
        _blessed.SelectedIndexChanged += (_, _) => { if (_blessed.SelectedItem is { } item) SetValue(SelectedBlessedItemProperty, item); };
        Content = new VerticalStackLayout { Children = { _text, _items, _details, _blessed, _blessedDetails } };
    }

    private static BindableProperty Create(string name, Action<ModalEquipmentChoiceRowView, object?>? apply = null, BindingMode mode = BindingMode.OneWay) =>
        BindableProperty.Create(name, typeof(object), typeof(ModalEquipmentChoiceRowView), null, mode, propertyChanged: (b, _, x) => apply?.Invoke((ModalEquipmentChoiceRowView)b, x));
}
