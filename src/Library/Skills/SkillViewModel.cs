using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.Skills.CreateEdit;
using static MordheimLedgerApp.Features.Library.LibraryChoices;

namespace MordheimLedgerApp.Features.Library.Skills;

/// <summary>
/// Presentation wrapper for a <see cref="Skill"/> row in the list.
/// </summary>
public partial class SkillRow : ObservableObject, ILibraryRow<Skill>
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

/// <summary>The skills, grouped by category; the filter shows one category. Also the skill selector's list.</summary>
public partial class SkillViewModel : LibraryListViewModel<Skill, SkillRow>
{
    [ObservableProperty]
    public partial List<LibraryGroup<SkillRow>> SkillGroups { get; set; } = [];

    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowGroupHeaders))]
    public partial string SelectedCategoryLabel { get; set; } = All;

    public bool ShowGroupHeaders => SelectedCategoryLabel == All;

    protected override List<Skill> Items => DataStore.Skills;

    protected override SkillRow CreateRow(Skill item) => new(item);

    protected override void Show(IEnumerable<SkillRow> rows) => SkillGroups = Groups(rows, r => Label(r.Item.Category), SelectedCategoryLabel);

    protected override DialogContent<bool> DetailDialog(Skill item) => new SkillDetailDialog(new(item));

    protected override DialogContent<bool> EditDialog(Skill item, bool isNew) => new SkillEditDialog(new(item, isNew));

    [RelayCommand]
    private async Task SelectCategory()
    {
        if (await FilterAsync("SkillCategoryPh", Labels<SkillCategory>()) is not { } category)
            return;
        SelectedCategoryLabel = category;
        Show(Rows);
    }
}
