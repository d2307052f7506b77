using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Components;

/// <summary>The stat line of a warrior archetype as entries (its movement is edited apart).</summary>
public class StatProfileEditor : StatlineEditor
{
    public static readonly BindableProperty ArchetypeProperty = BindableProperty.Create(nameof(Archetype), typeof(WarriorArchetype), typeof(StatProfileEditor),
        propertyChanged: (b, _, v) => ((StatlineEditor)b).Item = v);

    public WarriorArchetype? Archetype { get => (WarriorArchetype?)GetValue(ArchetypeProperty); set => SetValue(ArchetypeProperty, value); }
}
