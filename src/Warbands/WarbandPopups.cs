using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Components.Popups;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Features.Warbands.CreateEdit;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands;

// The warband page's popups, each the existing dialog that does its job; their view models add the
// ids, the store update and the completion event the page handles.

/// <summary>Asks for the editor of the hero archetype with this id.</summary>
public record DialogRequest(string Id);

/// <summary>An action chosen on a warrior's card.</summary>
public enum WarriorOp { Edit, EditAnyHero, EditAnyHenchmen, DismissHiredSword, DismissAnyHero }

public enum WarriorPopupViewMode { HireHenchmen, HiredSwords }

internal static class Roster
{
    public static Warband Find(Guid id) => DataStore.Warbands.First(w => w.Id == id);
}

public class RenameWarbandViewModel : PromptDialogViewModel
{
    public event EventHandler? RenameCompleted;

    public RenameWarbandViewModel(Guid warbandId)
        : base(Strings.Get("BtnRename"), "", Strings.Get("ActionSave"), Strings.Get("ActionCancel"), Roster.Find(warbandId).Name) =>
        Result.Then(name =>
        {
            if (string.IsNullOrWhiteSpace(name))
                return;
            Roster.Find(warbandId).Name = name.Trim();
            StorageService.Save();
            RenameCompleted?.Invoke(this, EventArgs.Empty);
        });
}

public class RenameWarbandPopup(RenameWarbandViewModel vm) : DialogPopup<string>(new PromptDialog(vm));

public class DeleteWarbandViewModel : ConfirmDialogViewModel
{
    public event Action? DeleteCompleted;

    public DeleteWarbandViewModel(Guid warbandId)
        : base(Roster.Find(warbandId).Name, string.Format(Strings.Get("WarbandDeleteConfirm"), Roster.Find(warbandId).Name), Strings.Get("BtnDelete"), Strings.Get("ActionCancel")) =>
        Result.Then(confirmed =>
        {
            if (!confirmed)
                return;
            DataStore.Warbands.Remove(Roster.Find(warbandId));
            DataStore.Current = DataStore.Warbands.FirstOrDefault();
            StorageService.Save();
            DeleteCompleted?.Invoke();
        });
}

public class DeleteWarbandPopup(DeleteWarbandViewModel vm) : DialogPopup<bool>(new ConfirmDialog(vm));

/// <summary>The warband wizard; on save the new warband is stored and current.</summary>
public class CreateNewWarbandViewModel : WarbandEditDialogViewModel
{
    public event EventHandler? CreateCompleted;

    public CreateNewWarbandViewModel() => Result.Then(saved =>
    {
        if (saved)
            CreateCompleted?.Invoke(this, EventArgs.Empty);
    });
}

public class CreateNewWarbandPopup(CreateNewWarbandViewModel vm) : DialogPopup<bool>(new WarbandEditDialog(vm));

/// <summary>The warband editor on the warband of a card.</summary>
public class EditWarbandPageViewModel : WarbandEditDialogViewModel
{
    public event Func<DialogRequest, Task>? RequestOpenEditDialog;
    public event Action? SaveCompleted;

    public EditWarbandPageViewModel(WarriorRow row) : base(Roster.Find(row.WarbandGuid)) => Result.Then(saved =>
    {
        if (saved)
            SaveCompleted?.Invoke();
    });
}

public class EditWarbandPage(EditWarbandPageViewModel vm) : DialogPopup<bool>(new WarbandEditDialog(vm));

/// <summary>Lists the stored warbands; the chosen one's id goes to WarbandSelected.</summary>
public class WarbandSelectorPopup : ActionSheetDialogViewModel
{
    public event Action<Guid>? WarbandSelected;

    public WarbandSelectorPopup()
        : base(Strings.Get("WarbandOpen"), Strings.Get("ActionCancel"), [.. DataStore.Warbands.Select(w => new ActionSheetOption(w.Name))]) =>
        Result.Then(index =>
        {
            if (index >= 0)
                WarbandSelected?.Invoke(DataStore.Warbands[index].Id);
        });
}

public class WarbandSelector(WarbandSelectorPopup vm) : DialogPopup<int>(new ActionSheetDialog(vm));
