using CommunityToolkit.Mvvm.ComponentModel;
using MordheimLedgerApp.Components.Dialogs.Events;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.Skills;

/// <summary>
/// Represents a group of skills sharing a skill group name.
/// </summary>
public class SkillGroup : System.Collections.ObjectModel.ObservableCollection<SkillRow>
{
    /// <summary>
    /// Gets the name of the skill group.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SkillGroup"/> class.
    /// </summary>
    /// <param name="name">The name of the skill group.</param>
    public SkillGroup(string name)
    {
        // Name is fixed at construction. The rows are the collection's own items, so adding or
        // removing one raises change notifications for the bound list.
        Name = name;
    }
}

/// <summary>
/// Presentation wrapper for a <see cref="Skill"/> row in the list.
/// </summary>
public partial class SkillRow : ObservableObject
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SkillRow"/> class.
    /// </summary>
    /// <param name="item">The wrapped skill.</param>
    public SkillRow(Skill item) => Item = item;

    /// <summary>
    /// Gets the underlying skill model.
    /// </summary>
    public Skill Item { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this skill is selected in selector mode.
    /// </summary>
    [ObservableProperty]
    public partial bool IsSelected { get; set; }
}
