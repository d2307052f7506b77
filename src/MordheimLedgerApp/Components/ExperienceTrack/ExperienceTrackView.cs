/*
 * Shows a warrior's experience as a progress bar with an "n / max" caption, where max depends on
 * IsHero. Changing either property runs Update through the propertyChanged callback in the shared
 * Create helper, which rebuilds the whole content. The constructor calls Update once so the
 * default values are drawn before any binding arrives.
 */
namespace MordheimLedgerApp.Components.ExperienceTrack;

/// <summary>A warrior's experience against the most it can gain: 90 for a hero, 14 for a henchman group.</summary>
public class ExperienceTrackView : ContentView
{
    public static readonly BindableProperty ExperienceProperty = Create(nameof(Experience), typeof(int), 0);
    public static readonly BindableProperty IsHeroProperty = Create(nameof(IsHero), typeof(bool), false);

    private static BindableProperty Create(string name, Type type, object fallback) =>
        BindableProperty.Create(name, type, typeof(ExperienceTrackView), fallback, propertyChanged: (b, _, _) => ((ExperienceTrackView)b).Update());

    public ExperienceTrackView() => Update();

    public int Experience { get => (int)GetValue(ExperienceProperty); set => SetValue(ExperienceProperty, value); }
    public bool IsHero { get => (bool)GetValue(IsHeroProperty); set => SetValue(IsHeroProperty, value); }

    private void Update()
    {
        var max = IsHero ? 90 : 14;
        // Progress is capped at 1, so a henchman with 20 experience gives 20/14 ≈ 1.43, clamped to
        // a full bar, while the caption still reads "20 / 14".
        Content = new VerticalStackLayout
        {
            Children = { new ProgressBar { Progress = Math.Min(1, (double)Experience / max) }, new Label { Text = $"{Experience} / {max}", FontSize = 11 } },
        };
    }
}
