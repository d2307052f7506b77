/*
 * Builds a page header from a transparent back button and a bold title label in the AppAccent
 * colour. Both are bound to this view's own Title and BackCommand properties, so callers set those
 * and the inner controls follow.
 */
using System.Windows.Input;

namespace MordheimLedgerApp.Components.DetailPageHeader;

/// <summary>A page's header: a back button and the title.</summary>
public class DetailPageHeaderView : ContentView
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(DetailPageHeaderView));
    public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(DetailPageHeaderView));

    public DetailPageHeaderView()
    {
        var back = new Button { Text = "‹", BackgroundColor = Colors.Transparent };
        // The source is this view, not its BindingContext, so the button picks up BackCommand even
        // when it is assigned after construction.
        back.SetBinding(Button.CommandProperty, new Binding(nameof(BackCommand), source: this));
        Content = new HorizontalStackLayout { Spacing = 8, Children = { back, this.Bound(nameof(Title), "AppAccent", bold: true) } };
    }

    public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public ICommand? BackCommand { get => (ICommand?)GetValue(BackCommandProperty); set => SetValue(BackCommandProperty, value); }
}
