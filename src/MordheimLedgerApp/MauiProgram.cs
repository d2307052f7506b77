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
        builder.Services.AddTransient<Features.Library.DramatisPersonae.DramatisPersonaViewModel>().AddTransient<Features.Library.DramatisPersonae.DramatisPersonaSelectorPage>()
            .AddTransient<Features.Library.EquipmentItems.EquipmentItemViewModel>().AddTransient<Features.Library.HiredSwords.HiredSwordViewModel>()
            .AddTransient<Features.Library.Injuries.InjuryViewModel>().AddTransient<Features.Library.Mutations.MutationViewModel>()
            .AddTransient<Features.Library.MagicSchools.MagicSchoolViewModel>().AddTransient<Features.Library.MagicSchools.MagicSchoolListPage>();
        Features.Library.LibraryDetails.Register<Core.Models.Library.DramatisPersona>(Features.Library.DramatisPersonae.DramatisPersonaViewModel.Details);
        Features.Library.LibraryDetails.Register<Core.Models.Library.EquipmentItem>(i => new Features.Library.EquipmentItems.CreateEdit.EquipmentItemDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.HiredSword>(i => new Features.Library.HiredSwords.CreateEdit.HiredSwordDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.Injury>(i => new Features.Library.Injuries.CreateEdit.InjuryDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.Mutation>(i => new Features.Library.Mutations.CreateEdit.MutationDetailDialog(new(i)));

        // Library part B
        builder.Services.AddTransient<Features.Library.Skills.SkillViewModel>().AddTransient<Features.Library.SpecialRules.SpecialRuleViewModel>()
            .AddTransient<Features.Library.WarbandArchetypes.WarbandArchetypeViewModel>();
        Features.Library.LibraryDetails.Register<Core.Models.Library.Skill>(i => new Features.Library.Skills.CreateEdit.SkillDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.SpecialRule>(i => new Features.Library.SpecialRules.CreateEdit.SpecialRuleDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.Spell>(i => new Features.Library.Spells.CreateEdit.SpellDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.RacialProfile>(i => new Features.Library.RacialProfiles.CreateEdit.RacialProfileDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.WarbandArchetype>(i => new Features.Library.WarbandArchetypes.CreateEdit.WarbandArchetypeDetailDialog(new(i)));
        Features.Library.LibraryDetails.Register<Core.Models.Library.WarriorArchetype>(i => new Features.Library.WarriorArchetypes.CreateEdit.WarriorArchetypeDetailDialog(new(i)));

        // Warbands
        builder.Services.AddTransient<Features.Warbands.WarbandDetailPage>().AddTransient<Features.Warbands.WarbandDetailViewModel>();

        // End of game
        builder.Services.AddTransient<Features.Warbands.EndOfGame.EndOfGamePage>()
            .AddTransient(_ => Features.Warbands.EndOfGame.EndOfGamePageViewModel.ForCurrent());
        Extensions.ServiceRoute<Features.Warbands.EndOfGame.EndOfGamePage>.Register("endofgame");


        return builder.Build();
    }
}
