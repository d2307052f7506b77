using System.Globalization;
using CommunityToolkit.Maui.Converters;

namespace MordheimLedgerApp.Converters;

/// <summary>An end-of-game step kind to a new instance of its view, Steps/{kind}StepView; null for a step with no view.</summary>
public class StepKindToViewConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is null ? null : typeof(StepKindToViewConverter).Assembly.GetType($"MordheimLedgerApp.Features.Warbands.EndOfGame.Steps.{value}StepView") is { } view
            ? Activator.CreateInstance(view) : null;
}
