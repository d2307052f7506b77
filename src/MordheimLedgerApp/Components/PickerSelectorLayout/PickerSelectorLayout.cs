/*
 * Frames a selector page as a two-row grid. The auto-height first row holds a back button and a
 * bold title bound to this view's BackCommand and Title. The star-sized second row takes Body,
 * which XAML fills through the ContentProperty attribute.
 */
using System.Windows.Input;

namespace MordheimLedgerApp.Components.PickerSelectorLayout;

/// <summary>A selector page's frame: a header with a back button and a title over one content view.</summary>
[ContentProperty(nameof(Body))]
public class PickerSelectorLayout : ContentView
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PickerSelectorLayout));
    public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(PickerSelectorLayout));

    private readonly Grid _grid = new() { RowDefinitions = [new(GridLength.Auto), new(GridLength.Star)] };

    public PickerSelectorLayout()
    {
        var back = new Button { Text = "‹", BackgroundColor = Colors.Transparent };
        back.SetBinding(Button.CommandProperty, new Binding(nameof(BackCommand), source: this));
        var title = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        _grid.Add(new HorizontalStackLayout { Spacing = 8, Children = { back, title } });
        Content = _grid;
    }

    public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public ICommand? BackCommand { get => (ICommand?)GetValue(BackCommandProperty); set => SetValue(BackCommandProperty, value); }

    public View? Body
    {
        // Index 1 is the first body added after the header; the getter returns null until Body is
        // set.
        get => _grid.Children.Count > 1 ? (View)_grid.Children[1] : null;
        // Each set adds another child to row 1 without removing the previous one. The getter keeps
        // returning the first body at index 1.
        set => _grid.Add(value, 0, 1);
    }
}
