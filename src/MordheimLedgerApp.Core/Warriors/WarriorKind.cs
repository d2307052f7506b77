namespace MordheimLedgerApp.Core.Warriors;

/// <summary>Where a warrior stands in the roster.</summary>
public enum WarriorKind { Hero, Henchman, HiredSword, DramatisPersona }

public enum WarriorStatus { Active, Dead, Retired }
