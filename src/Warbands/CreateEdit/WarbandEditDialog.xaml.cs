/*
 * Builds two parts of the warband edit dialog in code with .NET MAUI bindings: a hired-sword
 * naming step and a recap roster. Both are BindableLayout templates that repeat for each item in a
 * bound collection. Every binding resolves against the view model the constructor sets.
 */
using CommunityToolkit.Maui.Converters;
using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : Components.Dialogs.DialogContent<bool>
{
    public WarbandEditDialog(WarbandEditDialogViewModel viewModel) : this()
    {
        BindingContext = viewModel;
    }

    /// <summary>A validation text, shown while there is one.</summary>
    private static Label ErrorLabel(BindingBase text, BindingBase isVisible)
    {
        var error = new Label();
        // Uses a dynamic resource, so the colour follows later changes to AppDanger instead of
        // being read once.
        error.SetDynamicResource(Label.TextColorProperty, "AppDanger");
        error.SetBinding(Label.TextProperty, text);
        error.SetBinding(IsVisibleProperty, isVisible);
        return error;
    }

    /// <summary>A name entry under each hired sword's type, and the names' error.</summary>
    private static View BuildHiredSwordNamesStep()
    {
        var rows = new VerticalStackLayout { Spacing = 8 };
        BindableLayout.SetItemTemplate(rows, new DataTemplate(() =>
        {
            var type = new Label();
            // This binding is resolved against each row item, so each row shows its own hired
            // sword's type name.
            type.SetBinding(Label.TextProperty, "HiredSword.Name");
            return new VerticalStackLayout { Children = { type, CreateNameEntry() } };
        }));
        rows.SetBinding(BindableLayout.ItemsSourceProperty, HiredSwordNamesRowsBinding());
        // Both bindings read the same error text, and the converter turns it into visibility, so a
        // null or empty error hides the label.
        var error = ErrorLabel(HiredSwordNamesErrorBinding(), HiredSwordNamesErrorBinding(new IsStringNotNullOrEmptyConverter()));
        var step = new VerticalStackLayout { Spacing = 8, Children = { rows, error } };
        step.SetBinding(IsVisibleProperty, IsHiredSwordNamesTabBinding());
        return step;
    }

    /// <summary>The roster on the recap: each recruit's name and kit, heroes and henchman groups.</summary>
    private View BuildRecapRoster()
    {
        var roster = new VerticalStackLayout { Spacing = 8 };
        // Each recruited row puts its hero name slots above its henchman groups.
        BindableLayout.SetItemTemplate(roster, new DataTemplate(() => new VerticalStackLayout { Spacing = 8, Children = { CreateHeroNameSlotsLayout(), CreateHenchmanGroupsLayout() } }));
        roster.SetBinding(BindableLayout.ItemsSourceProperty, RecruitedRowsBinding());
        return roster;
    }
}
