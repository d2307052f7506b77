namespace MordheimLedgerApp.Components;

/// <summary>Hosts a scroll view and shows a "more below" mark while content lies under its bottom edge.</summary>
[ContentProperty(nameof(Scroller))]
public class ScrollHintHost : ContentView
{
    private readonly Label _hint = new() { Text = "▼", IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End, InputTransparent = true };
    private readonly Grid _grid = [];

    public ScrollHintHost()
    {
        _grid.Add(_hint);
        Content = _grid;
    }

    public View? Scroller
    {
        get => _grid.Children.Count > 1 ? (View)_grid.Children[0] : null;
        set
        {
            _grid.Insert(0, value);
            if (value is ScrollView scroll)
                VerticalScrollHint.Attach(scroll, _hint);
        }
    }
}

/// <summary>Shows a hint view while a scroll view has more content below its visible part.</summary>
public static class VerticalScrollHint
{
    public static void Attach(ScrollView scroll, View hint)
    {
        void Update() => hint.IsVisible = scroll.ContentSize.Height - scroll.ScrollY - scroll.Height > 1 && scroll.Height > 0;
        scroll.Scrolled += (_, _) => Update();
        scroll.SizeChanged += (_, _) => Update();
    }
}
