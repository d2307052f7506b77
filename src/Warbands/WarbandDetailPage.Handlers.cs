/*
 * Code-behind handlers for the warband detail page. Each row action (hire, dismiss, edit, hire a
 * sword or persona) builds a popup view model, subscribes to its completion event and shows the
 * popup; completion then reloads lists and history on the page's WarbandDetailViewModel.
 * OnAppearing connects row events to these handlers, and its CollectionChanged subscriptions
 * connect rows added later. Most popups forward RequestOpenEditDialog to
 * OnOpenDialogRequestedAsync. That method edits a copy of a hero archetype and writes the edits
 * back to the library and to storage. Every handler reads the page's BindingContext and does
 * nothing unless it is a WarbandDetailViewModel.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Maui.Views;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Core.Warriors;
using MordheimLedgerApp.Features.Library;
using MordheimLedgerApp.Features.Library.DramatisPersonae;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using MordheimLedgerApp.Features.Warriors.Create;
using MordheimLedgerApp.Features.Warriors.Edit;

namespace MordheimLedgerApp.Features.Warbands;

public partial class WarbandDetailPage
{
    // Default popup size (phone portrait)
    private static readonly Size DefaultDialogSize = new(320, 560);

    /// <summary>
    /// Shared target of every RequestOpenEditDialog below. First throws when no hero archetype has
    /// r.Id, and because the method is async, that exception ends up in the returned task. The
    /// dialog works on the copy, so nothing reaches the stored archetype unless SaveRequested
    /// fires. The method returns as soon as IsOpen is set, and the save handler runs later.
    /// </summary>
    private async Task OnOpenDialogRequestedAsync(DialogRequest r)
    {
        // 1) Find the official hero (untouched)
        var official = DataStore.HeroArchetypes.First(a => a.Id == r.Id);

        // 2) Clone it so the dialog can safely edit
        var clone = DataStore.Copy(official);

        // 3) Create dialog VM around the clone
        var vm = new WarriorArchetypeEditDialogViewModel(clone);

        // 4) Clean up the free-text fields
        FreeTextSanitizer.StripToLetter37AndSave(vm, "(speak in riddles)", " Cult of the Possessed>");

        // 5) Subscribe to save, then open dialog
        vm.SaveRequested += updated =>
        {
            // Apply edits to official (only update THIS hero)
            var target = DataStore.HeroArchetypes.First(h => h.Id == updated.Id);
            // Copies the edited values onto the stored object, so any page already bound to that
            // instance keeps the same reference and sees the edits. Replacing the object would not
            // do that.
            DataStore.Apply(updated, target);

            // Every save writes both the library and roster storage. Only archetypes, hired swords
            // and history are reloaded afterwards; hero and henchman rows are left as they are.
            DataStore.SaveLibrary();

            // Persist to roster JSON silently
            StorageService.Save();

            // Refresh UI rows and history
            (BindingContext as WarbandDetailViewModel)?.ReloadArchetypesInPlace();
            (BindingContext as WarbandDetailViewModel)?.ReloadHiredSwordsInPlace();
            (BindingContext as WarbandDetailViewModel)?.RefreshHistory(true);
        };

        // Close dialog when requested
        vm.DismissRequested += _ => vm.IsOpen = false;

        // Open it
        vm.IsOpen = true;
    }

    /// <summary>
    /// Acts only when the current Shell page is a Popup. A popup bound to some other view model is
    /// still navigated back from; it just skips the IsOpen step.
    /// </summary>
    private void OnDismissPopupRequested()
    {
        // The cast to object lets the Popup type test run against CurrentPage whatever its
        // declared type.
        if ((object?)Shell.Current.CurrentPage is Popup popup)
        {
            // Check if the popup implements dialog close behavior, then close it without navigation
            if (popup.BindingContext is WarriorArchetypeEditDialogViewModel vm)
            {
                // Clears the dialog's open flag first, so the view model state matches the popup
                // that is about to be popped.
                vm.IsOpen = false;
            }

            // Navigation is queued onto the main thread rather than run inside this call.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Any exception from the back navigation is swallowed, so a failed pop leaves
                    // the page as it was and raises no error.
                    await Shell.Current.GoToAsync("..");
                }
                catch { /* ignore */ }
            });
        }
    }

    /// <summary>
    /// Toolbar tap toggles the overlay; OnMoreActionsTapped does the same.
    /// </summary>
    private void OnToolbarTapped(object? sender, EventArgs e)
    {
        if (BindingContext is WarbandDetailViewModel vm)
            vm.ToggleOverlay();
    }

    /// <summary>
    /// Tapping the overlay itself only collapses it, never reopens it.
    /// </summary>
    private void OnOverlayTapped(object? sender, EventArgs e)
    {
        if (BindingContext is WarbandDetailViewModel vm)
            vm.CollapseOverlay();
    }

    /// <summary>
    /// Hold the lambdas added on the last OnAppearing so the next pass can unsubscribe exactly
    /// those. On the first pass they are null, and removing a null delegate does nothing.
    /// </summary>
    private NotifyCollectionChangedEventHandler? _heroesChanged, _henchmenChanged, _hiredSwordsChanged;

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // OnAppearing runs each time the page becomes visible. Each pass takes off the handlers the
        // last one added before it adds its own, so a row raises each request once.
        if (BindingContext is not WarbandDetailViewModel vm)
            return;

        // Reloading comes first so the snapshot and the wiring loops below work on the rows the
        // page will show.
        vm.ReloadHeroesInPlace();
        vm.ReloadHenchmenInPlace();
        vm.ReloadHiredSwordsInPlace();

        // Snapshot of the hero rows present now. The CollectionChanged handler below uses it to
        // tell newly added rows, or rows put in place of others, from rows it has already wired.
        var previousRows = vm.Heroes
            .ToHashSet();

        // Runs on every change to Heroes. Rows that were not in the last snapshot get the handlers
        // the loops below give a hero row. The snapshot is then rebuilt, so a row is wired once for
        // as long as this subscription lives.
        vm.Heroes.CollectionChanged -= _heroesChanged;
        // The assignment inside += stores the new lambda in the field in the same step, ready for
        // the next pass to remove. The lambda captures previousRows by reference, so reassigning
        // it inside updates the snapshot for later events.
        vm.Heroes.CollectionChanged += _heroesChanged = (_, __) =>
        {
            // Walks the whole list rather than the event's NewItems, so a row is wired however it
            // arrived. Rows added this way get all nine handlers with no CanRename, CanHire,
            // CanDismiss or CanEdit filter.
            foreach (var row in vm.Heroes)
            {
                if (!previousRows.Contains(row))
                {
                    row.CreateNewWarbandRequested += OnCreateNewWarbandRequested;
                    row.HireRequested += OnHireRequested;
                    row.HireAnyHeroRequested += OnHireAnyHeroRequested;
                    row.HireHenchmenRequested += OnHireHenchmenRequested;
                    row.DismissRequested += OnDismissRequested;
                    row.DismissAnyHeroRequested += OnDismissAnyHeroRequested;
                    row.EditRequested += OnEditRequested;
                    row.HireSwordRequested += OnHireSwordRequested;
                    row.HirePersonaRequested += OnHirePersonaRequested;
                }
            }

            // Rebuilt after wiring. Example: snapshot {A, B}, a change makes the list [A, B, C];
            // only C is wired, and the snapshot becomes {A, B, C}.
            previousRows = vm.Heroes
                .ToHashSet();
        };

        // Henchman and hired sword rows that a reload adds get their dismiss handler.
        vm.Henchmen.CollectionChanged -= _henchmenChanged;
        // Unlike the hero handler, this one reads only the event's NewItems. A Reset event has
        // NewItems null, and the ?? [] turns that into no rows.
        vm.Henchmen.CollectionChanged += _henchmenChanged = (_, e) =>
        {
            foreach (var row in e.NewItems?.OfType<WarriorRow>() ?? [])
                row.DismissHenchmenRequested += OnDismissHenchmenRequested;
        };
        // Hired sword rows added later are sent to OnDismissHiredSwordRequested, not to the hero
        // dismiss handler.
        vm.HiredSwords.CollectionChanged -= _hiredSwordsChanged;
        vm.HiredSwords.CollectionChanged += _hiredSwordsChanged = (_, e) =>
        {
            foreach (var row in e.NewItems?.OfType<WarriorRow>() ?? [])
                row.DismissRequested += OnDismissHiredSwordRequested;
        };

        // Every loop from here removes a handler before adding it. Removing a handler that was
        // never attached does nothing, so each row ends with one subscription however often the
        // page appears.
        foreach (var row in vm.Heroes
                     .Where(h => h.CanRename))
        {
            row.CreateNewWarbandRequested -= OnCreateNewWarbandRequested;
            row.CreateNewWarbandRequested += OnCreateNewWarbandRequested;
        }

        // The hire request and the any-hero hire request both use the CanHire filter, in two
        // separate passes.
        foreach (var row in vm.Heroes
                     .Where(h => h.CanHire))
        {
            row.HireRequested -= OnHireRequested;
            row.HireRequested += OnHireRequested;
        }

        foreach (var row in vm.Heroes
                     .Where(h => h.CanHire))
        {
            row.HireAnyHeroRequested -= OnHireAnyHeroRequested;
            row.HireAnyHeroRequested += OnHireAnyHeroRequested;
        }

        // No filter: every hero row can request henchmen hiring.
        foreach (var row in vm.Heroes)
        {
            row.HireHenchmenRequested -= OnHireHenchmenRequested;
            row.HireHenchmenRequested += OnHireHenchmenRequested;
        }

        foreach (var row in vm.Heroes
                .Where(h => h.CanDismiss))
        {
            row.DismissRequested -= OnDismissRequested;
            row.DismissRequested += OnDismissRequested;
        }

        // On hired sword rows, DismissRequested goes to the hired sword handler. On hero rows the
        // same event name goes to OnDismissRequested.
        foreach (var row in vm.HiredSwords.Where(h => h.CanDismiss))
        {
            row.DismissRequested -= OnDismissHiredSwordRequested;
            row.DismissRequested += OnDismissHiredSwordRequested;
        }

        foreach (var row in vm.Heroes
                     .Where(h => h.CanDismiss))
        {
            row.DismissAnyHeroRequested -= OnDismissAnyHeroRequested;
            row.DismissAnyHeroRequested += OnDismissAnyHeroRequested;
        }

        // Henchman rows raise their own DismissHenchmenRequested event, not DismissRequested.
        foreach (var row in vm.Henchmen
                     .Where(h => h.CanDismiss))
        {
            row.DismissHenchmenRequested -= OnDismissHenchmenRequested;
            row.DismissHenchmenRequested += OnDismissHenchmenRequested;
        }

        foreach (var row in vm.Heroes
                     .Where(h => h.CanEdit))
        {
            row.EditRequested -= OnEditRequested;
            row.EditRequested += OnEditRequested;
        }

        // CanHire gates both the hired sword and the dramatis persona requests on hero rows.
        foreach (var row in vm.Heroes
                     .Where(h => h.CanHire))
        {
            row.HireSwordRequested -= OnHireSwordRequested;
            row.HireSwordRequested += OnHireSwordRequested;
            row.HirePersonaRequested -= OnHirePersonaRequested;
            row.HirePersonaRequested += OnHirePersonaRequested;
        }
    }

    /// <summary>
    /// Same effect as tapping the toolbar: the overlay is toggled.
    /// </summary>
    private void OnMoreActionsTapped(object? sender, EventArgs e)
    {
        if (BindingContext is not WarbandDetailViewModel vm)
            return;

        vm.ToggleOverlay();
    }

    // ---------------------------------------------------------
    // HANDLER: Hire this hero
    // ---------------------------------------------------------
    private async void OnHireRequested(object? sender, EventArgs e)
    {
        // Rows raise these events with themselves as sender; any other sender, or a page not bound
        // to the detail view model, is ignored.
        if (sender is not WarriorRow row || BindingContext is not WarbandDetailViewModel parent)
            return;

        var vm = new HeroHireViewModel(row.Id!, row.WarbandGuid);
        var popup = new HeroHirePage(vm);

        // Handlers are attached before the popup is shown, so events raised while it is open reach
        // them.
        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        // A hire can change any of the three lists, so all three are reloaded, then the history.
        vm.HireCompleted += () =>
        {
            parent.ReloadHeroesInPlace();
            parent.ReloadHenchmenInPlace();
            parent.ReloadHiredSwordsInPlace();

            parent.RefreshHistory(true);
        };

        // DefaultDialogSize is used for every sized popup in this class.
        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    private async void OnHireHenchmenRequested(object? sender, EventArgs e)
    {
        if (sender is not WarriorRow row || BindingContext is not WarbandDetailViewModel parent)
            return;

        // Same pattern as the hero hire: the row's id and warband guid seed the view model, and
        // completion reloads all three lists and history.
        var vm = new HenchmenHiringViewModel(row.Id!, row.WarbandGuid);
        var popup = new HenchmenHiringPage(vm);

        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        vm.HireCompleted += () =>
        {
            parent.ReloadHeroesInPlace();
            parent.ReloadHenchmenInPlace();
            parent.ReloadHiredSwordsInPlace();

            parent.RefreshHistory(true);
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // hire any hero
    private async void OnHireAnyHeroRequested(object? sender, EventArgs e)
    {
        if (sender is not WarriorRow row ||
            BindingContext is not WarbandDetailViewModel parent)
            return;

        // The source view model is shown in HeroHirePage, the same page class the plain hero hire
        // uses.
        var sourceVm = new AnyHeroHireViewModel(row.Id!, row.WarbandGuid);
        var popup = new HeroHirePage(sourceVm);

        // Local function, so it captures row and parent. It fills the selector view model that the
        // source view model hands over.
        async Task OnAnyHeroSelectorRequested(WarbandStoragePopupViewModel anyHeroVm)
        {
            anyHeroVm.WarbandId = row.WarbandGuid;
            anyHeroVm.ViewMode = WarriorPopupViewMode.HireHenchmen;

            // Archetype ids already present in the warband are excluded from the selector.
            var presentIds = DataStore.Current.Warriors
                .Select(h => h.ArchetypeId)
                .ToHashSet();

            // Keeps only the three named categories. Sorting on a bool puts false first: an
            // archetype with IsDramatisPersonae false is listed before one with true, and each
            // group is then ordered by StartingGroup. A null EffectiveCost shows as a cost of 0.
            var anyHeroes = DataStore.HeroArchetypes
                .Where(a =>
                    (a.Category == "Captains" ||
                     a.Category == "Heroes" ||
                     a.Category == "Hired Swords") &&
                    !presentIds.Contains(a.Id))
                .OrderBy(h => h.IsDramatisPersonae)
                .ThenBy(h => h.StartingGroup)
                .Select(h => new WarriorVariantRow
                {
                    Archetype = h,
                    DisplayName = h.Name,
                    BaseCost = h.EffectiveCost ?? 0
                })
                .ToList();

            // A new collection replaces the selector's list rather than adding to the old one.
            anyHeroVm.CurrentList = new ObservableCollection<WarriorVariantRow>(anyHeroes);

            // Hired swords are not reloaded on this path, only heroes, henchmen and history. The
            // single pop then closes the hero dialog.
            anyHeroVm.HireCompleted += () =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    parent.ReloadHeroesInPlace();
                    parent.ReloadHenchmenInPlace();
                    parent.RefreshHistory(true);

                    // IMPORTANT — we ARE the hero dialog, not the selector
                    await Shell.Current.GoToAsync("..");
                });
            };
        }

        // Both subscriptions are made before the popup opens. The selector callback only runs when
        // the source view model raises it.
        sourceVm.AnyHeroSelectorRequested += OnAnyHeroSelectorRequested;
        sourceVm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        // This completion is the source dialog's own, separate from the selector's HireCompleted
        // above, and it reloads all three lists.
        sourceVm.HireCompleted += () =>
        {
            parent.ReloadHeroesInPlace();
            parent.ReloadHenchmenInPlace();
            parent.ReloadHiredSwordsInPlace();

            parent.RefreshHistory(true);
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // ---------------------------------------------------------
    // HANDLER: Hire a hired sword into this warband
    // ---------------------------------------------------------
    private async void OnHireSwordRequested(object? sender, EventArgs e)
    {
        if (sender is not WarriorRow row || BindingContext is not WarbandDetailViewModel parent)
            return;

        // The view mode is set in the initializer, before the popup is built from the view model.
        var vm = new HireHiredSwordViewModel(row.Id!, row.WarbandGuid)
        {
            ViewMode = WarriorPopupViewMode.HiredSwords
        };

        var popup = new HireHiredSwordPopup(vm);

        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        vm.HireCompleted += () =>
        {
            parent.ReloadHeroesInPlace();
            parent.ReloadHenchmenInPlace();
            parent.ReloadHiredSwordsInPlace();

            parent.RefreshHistory(true);
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize); // HIRE
    }

    // ---------------------------------------------------------
    // HANDLER: Hire a dramatis persona (a pair is one entry) into this warband
    // ---------------------------------------------------------
    private async void OnHirePersonaRequested(object? sender, EventArgs e)
    {
        if (sender is not WarriorRow row || BindingContext is not WarbandDetailViewModel parent)
            return;

        // The selector page comes from the app's service container. Its BindingContext must be a
        // DramatisPersonaViewModel; any other type makes the cast throw.
        var page = App.Services.GetRequiredService<DramatisPersonaSelectorPage>();

        // PickAsync returns the chosen personas. An empty pick skips the loop, but the hired sword
        // list and history are still reloaded.
        foreach (var persona in await LibraryEntries.PickAsync(page, ((DramatisPersonaViewModel)page.BindingContext).Selection))
        {
            // Each persona becomes one warrior of kind DramatisPersona.
            var warrior = Recruit.From(persona, WarriorKind.DramatisPersona);
            // Equipment and skills are built from the persona's lists, with each item passed
            // through DataStore.Copy and wrapped in a new entry.
            warrior.Equipment = [.. persona.StartingEquipment.Select(i => new WarriorEquipment { Item = DataStore.Copy(i) })];
            warrior.Skills = [.. persona.Skills.Select(s => new WarriorSkill { Item = DataStore.Copy(s) })];
            // The warband is looked up again for each persona, and each warrior is added at the
            // persona's HireCost.
            Recruit.Add(Roster.Find(row.WarbandGuid), warrior, persona.HireCost);
        }

        // Only hired swords are reloaded here, since personas are added through the Recruit call
        // above.
        parent.ReloadHiredSwordsInPlace();
        parent.RefreshHistory(true);
    }

    // ---------------------------------------------------------
    // HANDLER: Dismiss hero
    // ---------------------------------------------------------
    private async void OnDismissRequested(object? sender, EventArgs e)
    {
        if (sender is not WarriorRow row || BindingContext is not WarbandDetailViewModel parent)
            return;

        // The hero dismiss uses DismissWarriorViewModel with no Choices set, unlike the hired
        // sword path below.
        var vm = new DismissWarriorViewModel(row.Id!, row.WarbandGuid);
        var popup = new DismissHeroPopup(vm);

        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        // The reload is posted to the main thread, so it runs after the completion event returns.
        // Henchmen are not reloaded here.
        vm.DismissCompleted += () =>
        {
            // Hero dismissed → reload lists and history
            MainThread.BeginInvokeOnMainThread(() =>
            {
                parent.ReloadHeroesInPlace();

                // MUST reload both archetypes AND hired swords
                parent.ReloadArchetypesInPlace();
                parent.ReloadHiredSwordsInPlace();

                parent.RefreshHistory(true);
            });
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // ---------------------------------------------------------
    // HANDLER: Dismiss henchman
    // ---------------------------------------------------------
    private async void OnDismissHenchmenRequested(object? sender, EventArgs e)
    {
        if (sender is not WarriorRow row || BindingContext is not WarbandDetailViewModel parent)
            return;

        // Shares the view model and popup class with the hero dismiss. Completion runs the reload
        // directly, without posting to the main thread.
        var vm = new DismissWarriorViewModel(row.Id!, row.WarbandGuid);
        var popup = new DismissHeroPopup(vm);

        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        vm.DismissCompleted += () =>
        {
            parent.ReloadHeroesInPlace();
            parent.ReloadHenchmenInPlace();
            parent.ReloadHiredSwordsInPlace();

            parent.RefreshHistory(true);
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    /// <summary>
    /// Returns early unless the row's Choices is DismissHiredSword. Otherwise it builds a view
    /// model with that choice set.
    /// </summary>
    private async void OnDismissHiredSwordRequested(object? sender, EventArgs e)
    {
        // Only works on WarriorRow using a DismissWarriorViewModel
        if (sender is not WarriorRow row || row.Choices != WarriorOp.DismissHiredSword || BindingContext is not WarbandDetailViewModel parent)
            return;

        // Build the dismiss view model for the hired sword
        var dismissVm = new DismissWarriorViewModel(row.Id!, row.WarbandGuid)
        {
            Choices = WarriorOp.DismissHiredSword
        };

        // Popup uses a standard dialog page
        var popup = new DismissHeroPopup(dismissVm);

        // Connected before the popup opens, like every other dialog request in this class.
        dismissVm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        // When dismissal finishes → reload the hired swords list
        dismissVm.DismissCompleted += () =>
        {
            // All three lists are reloaded, because dismissing a hired sword is recorded in the
            // history with the rest.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                parent.ReloadHeroesInPlace();
                parent.ReloadHenchmenInPlace();
                parent.ReloadHiredSwordsInPlace();
                parent.RefreshHistory(true);
            });
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    private async void OnDismissAnyHeroRequested(object? sender, EventArgs e)
    {
        // Only rows marked DismissAnyHero open this popup. Any other row does nothing.
        if (sender is not WarriorRow row ||
            row.Choices != WarriorOp.DismissAnyHero ||
            BindingContext is not WarbandDetailViewModel parent)
            return;

        // The any-hero dismiss has its own view model and popup class, not the shared
        // DismissHeroPopup.
        var vm = new DismissAnyHeroViewModel(row.Id!, row.WarbandGuid);
        var popup = new DismissAnyHeroPopup(vm);

        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        vm.DismissCompleted += () =>
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                parent.ReloadHeroesInPlace();
                parent.ReloadHenchmenInPlace();
                parent.ReloadHiredSwordsInPlace();
                parent.RefreshHistory(true);
            });
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // ---------------------------------------------------------
    // HANDLER: Rename warband
    // ---------------------------------------------------------
    private async void OnRenameWarbandRequested(object? sender, EventArgs e)
    {
        // The property pattern also needs a loaded Warband, so a page with no warband opens no
        // rename popup.
        if (BindingContext is not WarbandDetailViewModel { Warband: not null } parent)
            return;

        // Rename works from the view model's WarbandId, not from a row; the sender is ignored.
        var vm = new RenameWarbandViewModel(parent.WarbandId);

        var popup = new RenameWarbandPopup(vm);

        // After a rename all three lists and the history are reloaded on the main thread.
        vm.RenameCompleted += (_, __) =>
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                parent.ReloadHeroesInPlace();
                parent.ReloadHenchmenInPlace();
                parent.ReloadHiredSwordsInPlace();
                parent.RefreshHistory(true);
            });
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // ---------------------------------------------------------
    // HANDLER: Delete warband (navigates away)
    // ---------------------------------------------------------
    private async void OnDeleteWarbandRequested(object? sender, EventArgs e)
    {
        if (BindingContext is not WarbandDetailViewModel { Warband: not null } parent)
            return;

        // Delete, like rename, is keyed only by the page's WarbandId.
        var vm = new DeleteWarbandViewModel(parent.WarbandId);
        var popup = new DeleteWarbandPopup(vm);

        // Nothing is reloaded after a delete. The page leaves instead.
        vm.DeleteCompleted += () =>
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Pop popup & this page
                await Shell.Current.GoToAsync("..");
            });
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // ---------------------------------------------------------
    // HANDLER: Create new warband
    // ---------------------------------------------------------
    private async void OnCreateNewWarbandRequested(object? sender, EventArgs e)
    {
        if (BindingContext is not WarbandDetailViewModel parent)
            return;

        // Creation needs no warband id. The new warband is made entirely by the popup's view
        // model.
        var vm = new CreateNewWarbandViewModel();
        var popup = new CreateNewWarbandPopup(vm);

        // A successful create only navigates back; this page's lists are not reloaded.
        vm.CreateCompleted += async (_, __) =>
        {
            // Leave this page after successful creation
            await Shell.Current.GoToAsync("..");
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    // ---------------------------------------------------------
    // HANDLER: Edit hero preselect (inline row edit)
    // ---------------------------------------------------------
    private async void OnEditRequested(object? sender, EventArgs e)
    {
        WarriorRow? row = sender as WarriorRow;

        // Checks row for null explicitly, because the as cast gives null for any other sender.
        if (BindingContext is not WarbandDetailViewModel parent || row == null)
            return;

        // Any hero and henchmen rows open their own edit popup and skip the generic editor.
        if (row.Choices is WarriorOp.EditAnyHero or WarriorOp.EditAnyHenchmen)
        {
            // Row name and id go straight to the edit popup. An empty name is passed through
            // unchanged.
            await PushAnyHeroEditPopup(
                parent,
                row.WarbandGuid,
                row.Id!,
                row.Name);
            return;
        }

        // Rows whose Choices is not Edit return without opening anything.
        if (row.Choices != WarriorOp.Edit)
            return;

        var vm = new EditWarbandPageViewModel(row);
        var popup = new EditWarbandPage(vm);

        // Only rows marked Edit reach this point, and they can still open the archetype edit
        // dialog from inside.
        vm.RequestOpenEditDialog += OnOpenDialogRequestedAsync;

        // A save reloads heroes and henchmen only; hired swords and history are left as they are.
        vm.SaveCompleted += () => MainThread.BeginInvokeOnMainThread(() =>
        {
            parent.ReloadHeroesInPlace();
            parent.ReloadHenchmenInPlace();
        });

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }

    /// <summary>
    /// Opened without DefaultDialogSize, so the popup keeps whatever size it sets itself.
    /// </summary>
    private async Task PushAnyHeroEditPopup(
        WarbandDetailViewModel parent,
        Guid warbandId,
        string heroId,
        string heroName)
    {
        var vm = new AnyHeroEditPopupViewModel(
            warbandId,
            heroId,
            heroName);

        var popup = new AnyHeroEditPopup(vm);

        // A dismiss pops once on the main thread, then reloads. The reload runs only after the
        // navigation task completes.
        vm.DismissCompleted += () =>
        {
            // One pop: the edit popup, opened from the row with no selector under it. The lists are
            // reloaded after the pop finishes.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Close edit popup
                await Shell.Current.GoToAsync("..");

                // Refresh UI state
                parent.ReloadHeroesInPlace();
                // Hired swords are not reloaded on this path.
                parent.ReloadHenchmenInPlace();
                parent.RefreshHistory(true);
            });
        };

        await Shell.Current.ShowPopupAsync(popup);
    }

    // ---------------------------------------------------------
    // HANDLER: Added Hero (Captains, Heroes, Hired Swords only)
    // ---------------------------------------------------------
    private async void OnAddHeroRequested(object? sender, EventArgs e)
    {
        if (BindingContext is not WarbandDetailViewModel { Warband: not null } parent)
            return;

        // Empty hero id and name open the popup with no hero selected.
        var vm = new AnyHeroEditPopupViewModel(parent.WarbandId, "", "");
        var popup = new AnyHeroEditPopup(vm);

        // No completion event is subscribed here, so nothing in this handler reloads the lists
        // after the popup closes.
        await Shell.Current.ShowPopupAsync(popup);
    }

    private async void OnOpenNewClicked(object? sender, EventArgs e)
    {
        if (BindingContext is not WarbandDetailViewModel parent)
            return;

        // The selector's view model is the WarbandSelectorPopup instance; WarbandSelector is the
        // popup shown.
        var vm = new WarbandSelectorPopup();
        var popup = new WarbandSelector(vm);

        // Switches this page to another warband in place rather than navigating to a new page.
        vm.WarbandSelected += (id) =>
        {
            // An id with no matching warband leaves the page unchanged.
            var wb = DataStore.Warbands.FirstOrDefault(w => w.Id == id);
            if (wb != null)
            {
                // WarbandId and WarbandName are set before the reloads, so the reloads run after
                // the page already points at the new warband.
                parent.WarbandId = wb.Id;
                parent.WarbandName = wb.Name;
                parent.ReloadHeroesInPlace();
                parent.ReloadHenchmenInPlace();
                parent.ReloadHiredSwordsInPlace();
                parent.RefreshHistory(true);
            }
        };

        await Shell.Current.ShowPopupAsync(popup, DefaultDialogSize);
    }
}
