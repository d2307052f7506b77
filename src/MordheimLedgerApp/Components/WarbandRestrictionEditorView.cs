using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.WarbandArchetypes;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Components;

/// <summary>The warbands an entry is restricted to (Editor: the entry's list), as chips to open, remove or add.</summary>
public class WarbandRestrictionEditorView : ContentView
{
    public static readonly BindableProperty EditorProperty = BindableProperty.Create(nameof(Editor), typeof(EntryList<WarbandArchetype>), typeof(WarbandRestrictionEditorView),
        propertyChanged: (b, _, v) => ((ContentView)b).Content = v is EntryList<WarbandArchetype> list
            ? new ChipListView { HeaderText = Strings.Get("LibRestrictedToWarbandsPh"), ItemsSource = list, IconGlyph = "\uf0c0", Command = list.OpenCommand, AddCommand = new AsyncRelayCommand(() => PickAsync(list)), RemoveCommand = list.DropCommand }
            : null);

    public EntryList<WarbandArchetype>? Editor { get => (EntryList<WarbandArchetype>?)GetValue(EditorProperty); set => SetValue(EditorProperty, value); }

    /// <summary>Picks warband types on the selector page and adds those not yet listed.</summary>
    private static async Task PickAsync(EntryList<WarbandArchetype> list)
    {
        var selector = App.Services.GetRequiredService<WarbandArchetypeViewModel>();
        foreach (var warband in (await LibraryEntries.PickAsync(new WarbandArchetypeSelectorPage(selector) { SelectionMode = SelectionMode.Multiple }, selector.Selection)).Except(list))
            list.Add(warband);
    }
}
