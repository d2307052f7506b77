namespace MordheimLedgerApp.Components.Dialogs;

/// <summary>A scroll view as tall as its content up to <see cref="MaxScrollHeight"/>, then scrolling.</summary>
public class AnimatedHeightScrollView : ScrollView
{
    public static readonly BindableProperty MaxScrollHeightProperty =
        BindableProperty.Create(nameof(MaxScrollHeight), typeof(double), typeof(AnimatedHeightScrollView), double.PositiveInfinity,
            propertyChanged: (b, _, v) => ((AnimatedHeightScrollView)b).MaximumHeightRequest = (double)v);

    public double MaxScrollHeight
    {
        get => (double)GetValue(MaxScrollHeightProperty);
        set => SetValue(MaxScrollHeightProperty, value);
    }
}
