namespace MordheimLedgerApp.Components.Dialogs;

/// <summary>
/// Base of every dialog: a card laid over the current page. Its view model (a
/// <see cref="DialogViewModel{T}"/>) decides the result of type <typeparamref name="T"/>.
/// </summary>
public class DialogContent<T> : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(DialogContent<T>));

    public static readonly BindableProperty DialogFooterProperty =
        BindableProperty.Create(nameof(DialogFooter), typeof(View), typeof(DialogContent<T>));

    public string? Title
    {
        get => (string?)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public View? DialogFooter
    {
        get => (View?)GetValue(DialogFooterProperty);
        set => SetValue(DialogFooterProperty, value);
    }

    /// <summary>The service that presents this dialog; a dialog may pick its own options.</summary>
    protected virtual DialogService Dialog => DialogService.Default;

    /// <summary>Shows the dialog over the current page and completes with its result.</summary>
    public Task<T?> ShowAsync() => Dialog.ShowAsync(this);
}
