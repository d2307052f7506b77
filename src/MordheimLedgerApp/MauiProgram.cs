using MordheimLedgerApp.Features.Onboarding;

namespace MordheimLedgerApp;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("fa-solid-900.otf", "FontAwesome");
                fonts.AddFont("fa-solid-900.otf", "FontSolid");
                fonts.AddFont("rpgawesome-webfont.ttf", "RpgAwesome");
                fonts.AddFont("MordheimFont.ttf", "MordheimFont");
                fonts.AddFont("NeueHaasDisplay.ttf", "NeueHaasDisplay");
                fonts.AddFont("UnifrakturMaguntia.ttf", "UnifrakturMaguntia");
            });

        builder.Services.AddTransient<OnboardingPage>().AddTransient<OnboardingViewModel>();
        // Library part A

        // Library part B

        // Warbands

        // End of game


        return builder.Build();
    }
}
