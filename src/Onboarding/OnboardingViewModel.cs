/*
 * Drives the first-start screen. Picking a palette applies it at once through the generated change
 * hook, and picking a language switches the culture and refreshes the label. Start writes both
 * choices to settings and replaces the window's root page with the shell. Nothing is saved before
 * Start, although both choices already take effect.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Components.PalettePicker;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Onboarding;

/// <summary>First start: a palette and a language are chosen and applied at once; Start keeps them and opens the Shell.</summary>
public partial class OnboardingViewModel : ObservableObject
{
    /// <summary>
    /// The initializer sets the value without running OnSelectedPaletteChanged, so only later
    /// choices go through Apply.
    /// </summary>
    [ObservableProperty]
    public partial Palette SelectedPalette { get; set; } = Palette.All[0];

    /// <summary>
    /// Looked up in the current culture on every read, which is why SelectLanguage raises a change
    /// for it after SetCulture.
    /// </summary>
    public string SelectedLanguageLabel => Strings.Get("LanguageName");

    partial void OnSelectedPaletteChanged(Palette value) => value.Apply();

    [RelayCommand]
    private async Task SelectLanguage()
    {
        // Options follow the order of Strings.Cultures, so the returned index maps straight back
        // into it; each label is the language name looked up in its own culture.
        var options = Strings.Cultures.Select(c => new ActionSheetOption(Strings.Get("LanguageName", c))).ToList();
        var chosen = await new ActionSheetDialog(new(Strings.Get("OnboardingLanguage"), Strings.Get("BtnCancel"), options)).ShowAsync();
        // A negative result, as when the sheet is cancelled, leaves the culture unchanged.
        if (chosen < 0)
            return;
        Strings.SetCulture(Strings.Cultures[chosen]);
        OnPropertyChanged(nameof(SelectedLanguageLabel));
    }

    [RelayCommand]
    private void Start()
    {
        StorageService.SaveSettings(new AppSettings { Palette = SelectedPalette.Name, Language = Strings.Culture.Name });
        Application.Current!.Windows[0].Page = new AppShell();
    }
}
