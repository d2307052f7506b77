namespace MordheimLedgerApp.Components;

/// <summary>Sets a grid-laid collection's span from its width: as many columns of MinItemWidth as fit, within MinSpan..MaxSpan.</summary>
public class ResponsiveGridSpanBehavior : Behavior<CollectionView>
{
    public double MinItemWidth { get; set; } = 280;
    public int MinSpan { get; set; } = 1;
    public int MaxSpan { get; set; } = 6;

    protected override void OnAttachedTo(CollectionView view)
    {
        base.OnAttachedTo(view);
        view.SizeChanged += OnSizeChanged;
    }

    protected override void OnDetachingFrom(CollectionView view)
    {
        view.SizeChanged -= OnSizeChanged;
        base.OnDetachingFrom(view);
    }

    private void OnSizeChanged(object? sender, EventArgs e)
    {
        if (sender is CollectionView { ItemsLayout: GridItemsLayout grid, Width: > 0 } view)
            grid.Span = Math.Clamp((int)(view.Width / MinItemWidth), MinSpan, MaxSpan);
    }
}

/// <summary>Asks for more items as the list nears its end (RemainingItemsThreshold); the lists load whole, so it only sets the threshold.</summary>
public class LoadMoreOnScrollBehavior : Behavior<CollectionView>
{
    protected override void OnAttachedTo(CollectionView view)
    {
        base.OnAttachedTo(view);
        view.RemainingItemsThreshold = 5;
    }
}
