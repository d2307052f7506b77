using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        // Warbands
        WarbandContent.ContentTemplate = new DataTemplate(() => App.Services.GetRequiredService<Features.Warbands.WarbandDetailPage>());
        // Library part A tabs
        AddLibraryTab<Features.Library.DramatisPersonae.DramatisPersonaView, Features.Library.DramatisPersonae.DramatisPersonaViewModel>("LibTabDramatisPersonae", "dramatis-personae");
        AddLibraryTab<Features.Library.EquipmentItems.EquipmentItemView, Features.Library.EquipmentItems.EquipmentItemViewModel>("TabEquipment", "equipment");
        AddLibraryTab<Features.Library.HiredSwords.HiredSwordView, Features.Library.HiredSwords.HiredSwordViewModel>("LibTabHiredSwords", "hired-swords");
        AddLibraryTab<Features.Library.Injuries.InjuryView, Features.Library.Injuries.InjuryViewModel>("TabInjuries", "injuries");
        AddLibraryTab<Features.Library.Mutations.MutationView, Features.Library.Mutations.MutationViewModel>("TabMutations", "mutations");
        LibrarySection.Items.Add(new ShellContent { Title = Strings.Get("LibTabMagicSchools"), Route = "magic-schools", ContentTemplate = new DataTemplate(App.Services.GetRequiredService<Features.Library.MagicSchools.MagicSchoolListPage>) });

        // Library part B tabs
        AddLibraryTab<Features.Library.WarbandArchetypes.WarbandArchetypeView, Features.Library.WarbandArchetypes.WarbandArchetypeViewModel>("LibTabWarbandArchetypes", "warband-archetypes");
        AddLibraryTab<Features.Library.Skills.SkillView, Features.Library.Skills.SkillViewModel>("TabSkills", "skills");
        AddLibraryTab<Features.Library.SpecialRules.SpecialRuleView, Features.Library.SpecialRules.SpecialRuleViewModel>("LibSpecialRulesPh", "special-rules");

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
