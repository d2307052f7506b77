using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Core.Interfaces;

/// <summary>Anything with a stat line: warriors, archetypes, hired swords, personae, animals, racial profiles.</summary>
public interface IHasStats
{
    WarriorStats Stats { get; }
}
