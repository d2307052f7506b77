/*
 * Nests a localization markup extension in the warband detail page that takes its culture from
 * WarbandDetailLocalization.Current.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Views;
using MordheimLedgerApp.Components.Popups;
using MordheimLedgerApp.Core.Locale;
using MordheimLedgerApp.Extensions;

namespace MordheimLedgerApp.Features.Warbands;

public partial class WarbandDetailPage
{
    private sealed class WarbandLocExtension : LocExtension
    {
        /// <summary>
        /// Reads the current value on every call and passes a null culture through unchanged.
        /// </summary>
        protected override CultureInfo? ResolveCulture() => WarbandDetailLocalization.Current;
    }
}
