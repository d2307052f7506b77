/*
 * Builds the app's shell: the current warband page, then the library tabs in the order they are
 * added. Pages come from the app's service container when a tab's template is used. Each library
 * tab pairs a view with its list view model inside a LibraryTabPage.
 */
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.DramatisPersonae;
using MordheimLedgerApp.Features.Library.EquipmentItems;
using MordheimLedgerApp.Features.Library.HiredSwords;
using MordheimLedgerApp.Features.Library.Injuries;
using MordheimLedgerApp.Features.Library.MagicSchools;
using MordheimLedgerApp.Features.Library.Mutations;
using MordheimLedgerApp.Features.Library.Skills;
using MordheimLedgerApp.Features.Library.SpecialRules;
using MordheimLedgerApp.Features.Library.WarbandArchetypes;
using MordheimLedgerApp.Features.Warbands;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        // The current warband, then one tab per library view.
        WarbandContent.ContentTemplate = new DataTemplate(() => App.Services.GetRequiredService<WarbandDetailPage>());
        AddLibraryTab<DramatisPersonaView, DramatisPersonaViewModel>("LibTabDramatisPersonae", "dramatis-personae");
        AddLibraryTab<EquipmentItemView, EquipmentItemViewModel>("TabEquipment", "equipment");
        AddLibraryTab<HiredSwordView, HiredSwordViewModel>("LibTabHiredSwords", "hired-swords");
        AddLibraryTab<InjuryView, InjuryViewModel>("TabInjuries", "injuries");
        AddLibraryTab<MutationView, MutationViewModel>("TabMutations", "mutations");
        // Magic schools use their own page from the container rather than a LibraryTabPage. They
        // are added directly here, which keeps their place between mutations and warband
        // archetypes.
        LibrarySection.Items.Add(new ShellContent { Title = Strings.Get("LibTabMagicSchools"), Route = "magic-schools", ContentTemplate = new DataTemplate(App.Services.GetRequiredService<MagicSchoolListPage>) });
        AddLibraryTab<WarbandArchetypeView, WarbandArchetypeViewModel>("LibTabWarbandArchetypes", "warband-archetypes");
        AddLibraryTab<SkillView, SkillViewModel>("TabSkills", "skills");
        // The special rules tab takes its title from the same key that its filter uses as a
        // placeholder.
        AddLibraryTab<SpecialRuleView, SpecialRuleViewModel>("LibSpecialRulesPh", "special-rules");
    }

    /// <summary>Adds a tab to the library section: the view over its list view model from the app's services.</summary>
    private void AddLibraryTab<TView, TList>(string titleKey, string route) where TView : View, new() where TList : ILibraryList =>
        LibrarySection.Items.Add(new ShellContent
        {
            Title = Strings.Get(titleKey),
            Route = route,
            ContentTemplate = new DataTemplate(() => new LibraryTabPage(new TView(), App.Services.GetRequiredService<TList>())),
        });
}
