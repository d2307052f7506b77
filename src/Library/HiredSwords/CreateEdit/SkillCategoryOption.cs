/*
 * Pairs a skill category and a fixed label with a checked flag whose changes notify bound views.
 */
namespace MordheimLedgerApp.Features.Library.HiredSwords.CreateEdit;

public partial class SkillCategoryOption(MordheimLedgerApp.Core.Models.Library.SkillCategory category, string label, bool isChecked) 
    : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
{
    /// <summary>
    /// The toolkit generates an IsChecked property from this field, so the class must stay partial.
    /// </summary>
    [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
    private bool isChecked = isChecked;

    // Expose read-only human context
    public MordheimLedgerApp.Core.Models.Library.SkillCategory Category { get; } = category;
    public string Label { get; } = label;
}
