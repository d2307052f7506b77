// Stand-in for CommunityToolkit.Maui's Popup (the package is not served here): a page shown modally
// over the current one; ShowPopupAsync completes when it closes.
namespace CommunityToolkit.Maui.Views;

public class Popup : ContentPage
{
    internal TaskCompletionSource Closed { get; } = new();

    public Popup()
    {
        BackgroundColor = Color.FromArgb("#99000000");
        Disappearing += (_, _) => Closed.TrySetResult();
    }
}

public static class PopupExtensions
{
    public static async Task ShowPopupAsync(this Page page, Popup popup)
    {
        await page.Navigation.PushModalAsync(popup, false);
        await popup.Closed.Task;
    }

    public static Task ShowPopupAsync(this Page page, Popup popup, Size size)
    {
        if (popup.Content is { } content)
        {
            content.WidthRequest = size.Width;
            content.MaximumHeightRequest = size.Height;
        }
        return page.ShowPopupAsync(popup);
    }
}
