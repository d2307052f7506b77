/*
 * Shared base for the warband and warrior editors. The derived class supplies the slots on screen,
 * the allowed magic schools and a Refresh hook; this class supplies commands to add, remove and
 * inspect each kind of kit item. Adding goes through an action sheet, or through the skill
 * selector for skills. Every added item is a DataStore copy of a library entry, so editing a
 * recruit's kit never changes the library. Each add and remove ends with Refresh, so derived
 * classes recompute gold and summaries in one place.
 */
using CommunityToolkit.Mvvm.Input;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.Skills;
using MordheimLedgerApp.Localization;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>
/// What the warband and warrior editors share: a recruit's kit taken from the library (a copy of the
/// chosen entry), removed, and its chips' details.
/// </summary>
public abstract partial class RecruitKitViewModel : DialogViewModel<bool>
{
    /// <summary>The recruits whose kit is on screen.</summary>
    protected abstract IEnumerable<RecruitSlot> Slots { get; }

    /// <summary>The schools of magic the spellcasters may use.</summary>
    protected abstract IEnumerable<MagicSchool> Schools { get; }

    /// <summary>Follows a change of kit (gold, summaries).</summary>
    protected virtual void Refresh() { }

    /// <summary>
    /// Equipment is offered from the archetype's own equipment list when it has one, otherwise from
    /// the whole library, and each label shows the cost with the localised gold abbreviation.
    /// </summary>
    protected Task AddEquipmentTo(RecruitSlot slot) => Add(slot.Equipment, "TabEquipment",
        slot.Archetype.EquipmentList?.Items ?? DataStore.EquipmentItems, e => $"{e.Name} ({e.Cost} {Strings.Get("LibGoldCrownsAbbr")})");

    /// <summary>Skills come from the library's skill selector, shown over the dialog.</summary>
    protected async Task AddSkillTo(RecruitSlot slot)
    {
        var selector = App.Services.GetRequiredService<SkillViewModel>();
        // The selector may return several skills; a skill already on the slot (same Id) is
        // skipped, so picking it again adds nothing.
        foreach (var skill in await LibraryEntries.PickAsync(new SkillSelectorPage(selector), selector.Selection))
            if (slot.Skills.All(x => x.Item.Id != skill.Id))
                slot.Skills.Add(new() { Item = DataStore.Copy(skill) });
        // Runs even when nothing was picked.
        Refresh();
    }

    /// <summary>
    /// Spells come from every school the derived class allows, flattened into one sheet.
    /// </summary>
    protected Task AddSpellTo(RecruitSlot slot) => Add(slot.Spells, "TabSpells", Schools.SelectMany(s => s.Spells));

    protected Task AddMutationTo(RecruitSlot slot) => Add(slot.Mutations, "TabMutations", DataStore.Mutations, m => $"{m.Name} ({m.Cost} {Strings.Get("LibGoldCrownsAbbr")})");

    protected Task AddInjuryTo(RecruitSlot slot) => Add(slot.Injuries, "TabInjuries", DataStore.Injuries);

    /// <summary>Offers the entries in an action sheet: a copy of the chosen one, or null.</summary>
    protected static async Task<T?> Choose<T>(string titleKey, IEnumerable<T> offered, Func<T, string>? label = null) where T : LibraryItem
    {
        var entries = offered.ToList();
        var chosen = await new ActionSheetDialog(new(Strings.Get(titleKey), Strings.Get("BtnCancel"),
            [.. entries.Select(e => new ActionSheetOption(label?.Invoke(e) ?? e.Name))])).ShowAsync();
        // Labels and the lookup both use the materialised list, so the index points at the entry
        // that was shown; a negative result yields null.
        return chosen >= 0 ? DataStore.Copy(entries[chosen]) : null;
    }

    private async Task Add<TItem, T>(ICollection<TItem> kit, string titleKey, IEnumerable<T> offered, Func<T, string>? label = null)
        where TItem : WarriorItem<T>, new() where T : LibraryItem, new()
    {
        // Unlike skills, nothing here checks for duplicates, so the same entry can be added more
        // than once.
        if (await Choose(titleKey, offered, label) is not { } entry)
            return;
        kit.Add(new() { Item = entry });
        Refresh();
    }

    private void Remove<T>(Func<RecruitSlot, ICollection<T>> kit, T item)
    {
        // The item is looked for in every slot rather than a given one; Remove does nothing where
        // the item is absent, so only the slot that holds it changes.
        foreach (var slot in Slots)
            kit(slot).Remove(item);
        Refresh();
    }

    [RelayCommand] private void RemoveEquipment(WarriorEquipment item) => Remove(s => s.Equipment, item);
    [RelayCommand] private void RemoveSkill(WarriorSkill item) => Remove(s => s.Skills, item);
    [RelayCommand] private void RemoveSpell(WarriorSpell item) => Remove(s => s.Spells, item);
    [RelayCommand] private void RemoveMutation(WarriorMutation item) => Remove(s => s.Mutations, item);
    [RelayCommand] private void RemoveInjury(WarriorInjury item) => Remove(s => s.Injuries, item);

    [RelayCommand] private Task ShowEquipmentDetail(WarriorEquipment item) => LibraryDetails.ShowAsync(item.Item);
    [RelayCommand] private Task ShowSkillDetail(WarriorSkill item) => LibraryDetails.ShowAsync(item.Item);
    [RelayCommand] private Task ShowSpellDetail(WarriorSpell item) => LibraryDetails.ShowAsync(item.Item);
    [RelayCommand] private Task ShowMutationDetail(WarriorMutation item) => LibraryDetails.ShowAsync(item.Item);
    [RelayCommand] private Task ShowInjuryDetail(WarriorInjury item) => LibraryDetails.ShowAsync(item.Item);
}
