namespace MordheimLedgerApp.Core.Models.Warbands;

/// <summary>How a warband archetype stands among the rule sets: official, or a graded addition.</summary>
public enum WarbandGrade { Official, Grade1a, Grade1b, Grade1c }
