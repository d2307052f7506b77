/*
 * Checks the app shell on a headless app: onboarding stores the palette and language and applies
 * them again on a later start, and the confirm and prompt dialogs complete their ShowAsync tasks
 * with the button tapped or the text typed.
 */
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Tests;

public class ShellTests : AppTest
{
    [Fact]
    public void Onboarding_stores_and_applies_palette_and_language()
    {
        var app = Start();
        Assert.Contains("OnboardingPage", app.Show());
        app.Tap("Crimson");
        app.Tap("English");
        app.Show();
        app.Tap("Français");
        // The brackets mark the language chosen among those offered.
        Assert.Contains("[Français]", app.Show());
        app.Tap(Strings.Get("OnboardingStart"));
        Assert.IsType<AppShell>(app.Window.Page);

        // The culture is reset to the first one offered, so French after the restart can only come
        // from the stored settings.
        Strings.SetCulture(Strings.Cultures[0]);
        var again = Start();
        Assert.IsType<AppShell>(again.Window.Page);
        Assert.Equal("fr", Strings.Culture.Name);
        // The palette picked during onboarding is applied again to the AppAccent resource.
        Assert.Equal(Color.FromArgb("#B0413E"), Application.Current!.Resources["AppAccent"]);
    }

    [Fact]
    public void Confirm_dialog_returns_true_on_confirm_and_false_on_cancel()
    {
        var app = Start();
        var confirmed = new ConfirmDialog(new("Delete?", "Gone for good.", "Yes", "No")).ShowAsync();
        Assert.Contains("Gone for good.", app.Show());
        app.Tap("Yes");
        // The tap finishes the task, so Result can be read without waiting.
        Assert.True(confirmed.Result);

        var cancelled = new ConfirmDialog(new("Delete?", "Gone for good.", "Yes", "No")).ShowAsync();
        app.Show();
        app.Tap("No");
        Assert.False(cancelled.Result);
        // Once answered, the dialog is gone from the screen.
        Assert.DoesNotContain("Gone for good.", app.Show());
    }

    [Fact]
    public void Prompt_returns_the_typed_text()
    {
        var app = Start();
        var typed = new PromptDialog(new("Rename", "", "OK", "Cancel")).ShowAsync();
        app.Show();
        app.Type("entry", "Reiklanders");
        app.Tap("OK");
        Assert.Equal("Reiklanders", typed.Result);
    }
}
