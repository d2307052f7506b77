/*
 * Rebuilds the whole content whenever ItemsSource or Command is set. Items that are
 * WarriorArchetype are grouped by Category, and each group becomes one ChipListView titled with
 * the category key, with the same icon glyph and Command as the others. Items of any other type
 * are dropped, and a null ItemsSource gives an empty stack.
 */
using System.Collections;
using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Components;

/// <summary>Warrior archetypes as chips, one titled section per role (captains, heroes, henchmen); a tap runs Command with the archetype.</summary>
public class WarriorRoleChipListView : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable));
    public static readonly BindableProperty CommandProperty = Create(nameof(Command), typeof(ICommand));

    private static BindableProperty Create(string name, Type type) =>
        BindableProperty.Create(name, type, typeof(WarriorRoleChipListView), propertyChanged: (b, _, _) => ((WarriorRoleChipListView)b).Build());

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    private void Build()
    {
        var roles = new VerticalStackLayout { Spacing = 8 };
        // GroupBy keeps the order in which each category first appears, so archetypes in
        // categories B, A, B give sections B then A.
        foreach (var role in ItemsSource?.OfType<WarriorArchetype>().GroupBy(a => a.Category) ?? [])
            roles.Add(new ChipListView { HeaderText = role.Key, ItemsSource = role.ToList(), IconGlyph = "\uf007", Command = Command });
        Content = roles;
    }
}
