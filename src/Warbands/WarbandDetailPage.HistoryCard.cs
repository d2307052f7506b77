/*
 * Builds a card element that shows a bound date above a bound text, wrapped in a border. The
 * border is styled from the resources of eoc, or from the application's resources if eoc lacks the
 * key. A stack with both labels becomes the border's content, and the border is returned.
 */
#pragma warning disable

namespace MordheimLedgerApp.Features.Warbands;
using Microsoft.Maui.Controls.Xaml;
using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Linq;
using global::System.Threading.Tasks;
using global::Microsoft.Maui;
using global::Microsoft.Maui.Controls;
using global::Microsoft.Maui.Controls.Shapes;
using global::Microsoft.Maui.Graphics;
using View = global::Microsoft.Maui.Controls.View;
using global::MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using global::MordheimLedgerApp.Components;

public partial class WarbandDetailPage : global::Microsoft.Maui.Controls.ContentPage
{
    private sealed partial class fd
    {
        /// <summary>
        /// Each call builds a new element tree. It sets no binding context, so Date and Text
        /// resolve against whatever context the returned border is given or inherits.
        /// </summary>
        internal object eoe()
        {
            var dateLabel = new global::Microsoft.Maui.Controls.Label();
            var textLabel = new global::Microsoft.Maui.Controls.Label();
            var stack = new global::Microsoft.Maui.Controls.VerticalStackLayout();
            var border = new global::Microsoft.Maui.Controls.Border();

            // If neither resource dictionary holds the key, the border keeps its default style.
            if (eoc.Resources.TryGetValue("SectionCardBorderStyle", out var style)
                || (global::Microsoft.Maui.Controls.Application.Current != null
                    && global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue("SectionCardBorderStyle", out style)))
            {
                border.Style = (global::Microsoft.Maui.Controls.Style)style;
            }
            border.Margin = new global::Microsoft.Maui.Thickness(12d, 6d);
            stack.Spacing = 4d;

            // The "g" format renders a DateTime as short date plus short time in the current
            // culture.
            dateLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Date", stringFormat: "{0:g}"));
            dateLabel.FontSize = 12d;
            // A dynamic resource reapplies the color whenever that resource is replaced, such as
            // on a theme switch.
            dateLabel.SetDynamicResource(global::Microsoft.Maui.Controls.Label.TextColorProperty, "AppTextMuted");
            stack.Children.Add(dateLabel);

            textLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("Text"));
            // Word wrapping lets long text grow the card vertically instead of being cut off.
            textLabel.LineBreakMode = global::Microsoft.Maui.LineBreakMode.WordWrap;
            stack.Children.Add(textLabel);

            border.Content = stack;
            return border;
        }
    }
}
