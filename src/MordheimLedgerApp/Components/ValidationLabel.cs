namespace MordheimLedgerApp.Components;

/// <summary>Shows the ValidationError of its binding context; hidden while there is none.</summary>
public class ValidationLabel : Label
{
    public ValidationLabel()
    {
        SetBinding(TextProperty, new Binding("ValidationError"));
        SetBinding(IsVisibleProperty, new Binding("ValidationError", converter: new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter()));
    }
}
