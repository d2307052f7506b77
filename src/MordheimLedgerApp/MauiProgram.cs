/*
 * Builds the app once at start-up. It registers font files under the alias names that views use as
 * font families. It registers pages and view models with the dependency container as transient, so
 * each resolution creates a new instance. It also registers with LibraryDetails, per library model
 * type, a function that builds that type's detail dialog from an entry. Those LibraryDetails calls
 * are static and sit beside the container setup, so they take effect while this method runs, not
 * when the container is built. The end-of-game view model comes from a factory rather than a
 * constructor, and its page gets a route name.
 */
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Extensions;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.DramatisPersonae;
using MordheimLedgerApp.Features.Library.EquipmentItems;
using MordheimLedgerApp.Features.Library.EquipmentItems.CreateEdit;
using MordheimLedgerApp.Features.Library.HiredSwords;
using MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit;
using MordheimLedgerApp.Features.Library.Injuries;
using MordheimLedgerApp.Features.Library.Injuries.CreateEdit;
using MordheimLedgerApp.Features.Library.MagicSchools;
using MordheimLedgerApp.Features.Library.Mutations;
using MordheimLedgerApp.Features.Library.Mutations.CreateEdit;
using MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit;
using MordheimLedgerApp.Features.Library.Skills;
using MordheimLedgerApp.Features.Library.Skills.CreateEdit;
using MordheimLedgerApp.Features.Library.SpecialRules;
using MordheimLedgerApp.Features.Library.SpecialRules.CreateEdit;
using MordheimLedgerApp.Features.Library.Spells.CreateEdit;
using MordheimLedgerApp.Features.Library.WarbandArchetypes;
using MordheimLedgerApp.Features.Library.WarbandArchetypes.CreateEdit;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using MordheimLedgerApp.Features.Warbands;
using MordheimLedgerApp.Features.Warbands.EndOfGame;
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
                // The same font file is registered under two aliases, so views may name either
                // FontAwesome or FontSolid as the family; LibraryItemImageView falls back to
                // FontAwesome when no family is set.
                fonts.AddFont("fa-solid-900.otf", "FontAwesome");
                fonts.AddFont("fa-solid-900.otf", "FontSolid");
                fonts.AddFont("rpgawesome-webfont.ttf", "RpgAwesome");
                fonts.AddFont("MordheimFont.ttf", "MordheimFont");
                fonts.AddFont("NeueHaasDisplay.ttf", "NeueHaasDisplay");
                fonts.AddFont("UnifrakturMaguntia.ttf", "UnifrakturMaguntia");
            });

        builder.Services.AddTransient<OnboardingPage>().AddTransient<OnboardingViewModel>();
        // Library: a tab, a list view model and a detail dialog per kind of entry
        builder.Services.AddTransient<DramatisPersonaViewModel>().AddTransient<DramatisPersonaSelectorPage>()
            .AddTransient<EquipmentItemViewModel>().AddTransient<HiredSwordViewModel>()
            .AddTransient<InjuryViewModel>().AddTransient<MutationViewModel>()
            .AddTransient<MagicSchoolViewModel>().AddTransient<MagicSchoolListPage>();
        // Dramatis personae use a factory that their view model provides; every other kind wraps
        // the entry in a new view model (the target-typed new(i)) and hands it to its detail
        // dialog.
        LibraryDetails.Register<DramatisPersona>(DramatisPersonaViewModel.Details);
        LibraryDetails.Register<EquipmentItem>(i => new EquipmentItemDetailDialog(new(i)));
        LibraryDetails.Register<HiredSword>(i => new HiredSwordDetailDialog(new(i)));
        LibraryDetails.Register<Injury>(i => new InjuryDetailDialog(new(i)));
        LibraryDetails.Register<Mutation>(i => new MutationDetailDialog(new(i)));
        builder.Services.AddTransient<SkillViewModel>().AddTransient<SpecialRuleViewModel>()
            .AddTransient<WarbandArchetypeViewModel>();
        LibraryDetails.Register<Skill>(i => new SkillDetailDialog(new(i)));
        LibraryDetails.Register<SpecialRule>(i => new SpecialRuleDetailDialog(new(i)));
        LibraryDetails.Register<Spell>(i => new SpellDetailDialog(new(i)));
        LibraryDetails.Register<RacialProfile>(i => new RacialProfileDetailDialog(new(i)));
        LibraryDetails.Register<WarbandArchetype>(i => new WarbandArchetypeDetailDialog(new(i)));
        LibraryDetails.Register<WarriorArchetype>(i => new WarriorArchetypeDetailDialog(new(i)));

        // Warbands
        builder.Services.AddTransient<WarbandDetailPage>().AddTransient<WarbandDetailViewModel>();

        // End of game
        builder.Services.AddTransient<EndOfGamePage>()
            .AddTransient(_ => EndOfGamePageViewModel.ForCurrent());
        // The transient registration just above calls EndOfGamePageViewModel.ForCurrent anew on
        // each resolution instead of reusing one instance; the page is reachable under the route
        // name endofgame.
        ServiceRoute<EndOfGamePage>.Register("endofgame");

        // Build must come last, because services added to builder.Services after this call are not
        // part of the returned app's container.
        return builder.Build();
    }
}
