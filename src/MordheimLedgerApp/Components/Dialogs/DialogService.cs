namespace MordheimLedgerApp.Components.Dialogs;

/// <param name="Scrollable">Wraps the dialog in a scroll view when true.</param>
public record DialogServiceOptions(bool Scrollable = true)
{
    /// <summary>The backdrop laid over the page under the dialog.</summary>
    public Color Background { get; init; } = Color.FromArgb("#99000000");
}

/// <summary>Shows a dialog as a modal page over the current one and awaits its result.</summary>
public class DialogService(DialogServiceOptions options)
{
    public static DialogService Default { get; } = new(new DialogServiceOptions());

    public async Task<T?> ShowAsync<T>(DialogContent<T> content)
    {
        var viewModel = (DialogViewModel<T>)content.BindingContext;
        var page = new DialogPage(viewModel.CancelCommand)
        {
            BackgroundColor = options.Background,
            Content = options.Scrollable ? new ScrollView { Content = content } : content,
        };
        var navigation = Application.Current!.Windows[0].Page!.Navigation;
        await navigation.PushModalAsync(page, false);
        var result = await viewModel.Result;
        // A dialog closed without a result changed nothing: the page under it needn't reload.
        DialogStack.Instance.IsClosingReadOnlyDialog = EqualityComparer<T>.Default.Equals(result, default);
        try
        {
            await navigation.PopModalAsync(false);
        }
        finally
        {
            DialogStack.Instance.IsClosingReadOnlyDialog = false;
        }
        return result;
    }
}

/// <summary>The modal page a dialog lies on: the platform's back button cancels the dialog.</summary>
internal class DialogPage(System.Windows.Input.ICommand cancel) : ContentPage
{
    protected override bool OnBackButtonPressed()
    {
        cancel.Execute(null);
        return true;
    }
}

public class DialogStack
{
    public static DialogStack Instance { get; } = new();

    /// <summary>True while a dialog that changed nothing is being dismissed.</summary>
    public bool IsClosingReadOnlyDialog { get; internal set; }
}
