using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.WarriorArchetypes.Detail;

/// <summary>The warrior archetype a detail page shows.</summary>
public class WarriorArchetypeDetailViewModel(WarriorArchetype item)
{
    public WarriorArchetype Item { get; } = item;
}
