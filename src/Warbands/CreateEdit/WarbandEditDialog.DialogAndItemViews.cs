/*
 * Supplies the dialog's presentation options and builds two small views, a name entry and a
 * two-line recap row, whose values come from bindings resolved against whatever binding context
 * they end up with.
 */
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : DialogContent<bool>
{
    /// <summary>
    /// A new service with scrolling turned off is built on every read of this property.
    /// </summary>
    protected override DialogService Dialog => new(
        new DialogServiceOptions(Scrollable: false)
        {
            Background = Color.FromArgb("#2C150F"),
        });

    private static View CreateNameEntry()
    {
        var entry = new Entry { FontSize = 13 };
        entry.SetBinding(Entry.TextProperty, "Name");
        return entry;
    }

    private static View CreateRecapLine()
    {
        var title = new Label
        {
            FontSize = 13,
            FontAttributes = FontAttributes.Bold,
        };
        title.SetBinding(Label.TextProperty, "Title");

        var details = new Label { FontSize = 12 };
        details.SetBinding(Label.TextProperty, "Details");
        // A dynamic resource re-applies the muted colour whenever the resource changes.
        details.SetDynamicResource(Label.TextColorProperty, "AppTextMuted");
        details.SetBinding(VisualElement.IsVisibleProperty, "HasDetails");

        return new VerticalStackLayout
        {
            Spacing = 2,
            Children = { title, details },
        };
    }
}
