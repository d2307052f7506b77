/*
 * Builds strongly typed bindings for the exploration result step. Each static factory takes a XAML
 * binding extension and returns a TypedBinding that reads one property directly from its source.
 * The Entry factories bind against an IndependentOutcomeEntry, and the rest bind against
 * EndOfGamePageViewModel. Every getter pairs its value with true to report that the value was
 * found. A null setter makes a binding read-only, while a setter lets input from the view flow
 * back. Each handlers array names the object whose PropertyChanged is watched and the property
 * name to watch. Only the factories ending in Converted copy the extension's converter.
 */
namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;
using global::System.Windows.Input;
using global::Microsoft.Maui.Controls.Internals;
using global::Microsoft.Maui.Controls.Xaml.Diagnostics;
#pragma warning disable CS8632 // the object? of the handlers

/// <summary>
/// ExplorationResultStepView
/// </summary>
public partial class ExplorationResultStepView : global::Microsoft.Maui.Controls.ContentView {
    #nullable  disable
    /// <summary>
    /// Two-way text binding of an entry's artefact roll error. The getter always reports success,
    /// so a null error reaches the target as a null value rather than as a failed lookup. Whatever
    /// the target pushes back is stored on the entry unchanged.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase EntryArtefactRollErrorBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        // The single handler watches the entry itself, so a change notification for
        // ArtefactRollError on that entry makes the binding read the getter again.
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::System.String>(
            getter: static source => (source.ArtefactRollError, true),
            setter: static (source, value) => source.ArtefactRollError = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source), "ArtefactRollError"),
            }
        );
        // Copying the extension's converter lets a Converter declared in markup take part. Without
        // this line, a converter set there would not be applied.
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Read-only binding of the entry's resolved artefact equipment, with the markup's converter
    /// applied. The setter is null, so even a two-way mode cannot replace the equipment from the
    /// view.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase EntryResolvedArtefactItemConvertedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        // Only ResolvedArtefactItem on the entry is watched. Changes inside the equipment object
        // therefore do not refresh this binding; only assigning the property again does.
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::MordheimLedgerApp.Core.Models.WarbandEquipment> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::MordheimLedgerApp.Core.Models.WarbandEquipment>(
            getter: static source => (source.ResolvedArtefactItem, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source), "ResolvedArtefactItem"),
            }
        );
        // This is the only difference from EntryResolvedArtefactItemBinding, which shares the same
        // getter and handler.
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Same getter and handler as the Converted variant, but no converter is copied, so the
    /// equipment object itself is what the target receives.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase EntryResolvedArtefactItemBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::MordheimLedgerApp.Core.Models.WarbandEquipment> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::MordheimLedgerApp.Core.Models.WarbandEquipment>(
            getter: static source => (source.ResolvedArtefactItem, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source), "ResolvedArtefactItem"),
            }
        );
        // Returning here without setting Converter means a converter declared in markup for this
        // binding has no effect.
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Two-way binding of the category of the item held by the entry's resolved artefact equipment,
    /// following the path ResolvedArtefactItem, then Item, then Category.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase EntryResolvedArtefactCategoryBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        // If ResolvedArtefactItem or its Item is null, the getter returns default with false,
        // marking the value as unavailable instead of handing the enum's default to the target.
        // Only a fully present path yields the category paired with true.
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::MordheimLedgerApp.Core.Models.Library.EquipmentCategory> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::MordheimLedgerApp.Core.Models.Library.EquipmentCategory>(
            getter: static source => source.ResolvedArtefactItem?.Item is { } item ? (item.Category, true) : (default, false),
            setter: static (source, value) =>
            {
                // Writes from the view are dropped while no equipment is resolved on the entry.
                if (source.ResolvedArtefactItem is { } equipment)
                {
                    // The category is assigned on the Item object held by the equipment. Any other
                    // holder of that same Item instance therefore sees the new category.
                    equipment.Item.Category = value;
                }
            },
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source), "ResolvedArtefactItem"),
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source.ResolvedArtefactItem), "Item"),
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source.ResolvedArtefactItem?.Item), "Category"),
            }
        );
        // The three handlers watch one link each: the entry for ResolvedArtefactItem, the current
        // equipment for Item, and the current item for Category. Replacing any link makes the
        // binding read the getter again. While a link is null, its handler yields null and there
        // is nothing to watch on that level. The converter is then copied as in the other
        // Converted factories.
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Exposes the entry's ShowResolvedArtefactDetailCommand to the view as an ICommand. The
    /// binding is read-only and has no converter, and it refreshes only when the entry announces a
    /// change for that property name.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase EntryShowResolvedArtefactDetailCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        // The cast changes only the static type to the ICommand the binding targets. The target
        // calls CanExecute and Execute on the same command object.
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::System.Windows.Input.ICommand> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, global::System.Windows.Input.ICommand>(
            getter: static source => ((global::System.Windows.Input.ICommand) source.ShowResolvedArtefactDetailCommand, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.IndependentOutcomeEntry, object?>)((source) => (object?)source), "ShowResolvedArtefactDetailCommand"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Two-way binding of the page's resolved exploration outcome. A value written by the view goes
    /// straight into ResolvedExplorationOutcome, and the copied converter is applied in both
    /// directions.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ResolvedExplorationOutcomeBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::MordheimLedgerApp.Core.Models.Library.ExplorationOutcome> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::MordheimLedgerApp.Core.Models.Library.ExplorationOutcome>(
            getter: static source => (source.ResolvedExplorationOutcome, true),
            setter: static (source, value) => source.ResolvedExplorationOutcome = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ResolvedExplorationOutcome"),
            }
        );
        // The converter from markup is copied, so values travel through it both when read into the
        // view and when written back.
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Read-only IsExplorationGold flag without a converter, so the target receives the bool as it
    /// is. False comes paired with true as well, because false is the value here and not a failed
    /// lookup.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase IsExplorationGoldBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean>(
            getter: static source => (source.IsExplorationGold, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "IsExplorationGold"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Two-way string binding of ExplorationGoldAmount. Text entered in the view is stored as that
    /// same string, since no converter is copied and the binding does no parsing.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ExplorationGoldAmountBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String>(
            getter: static source => (source.ExplorationGoldAmount, true),
            setter: static (source, value) => source.ExplorationGoldAmount = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ExplorationGoldAmount"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Reads ShowExplorationGoldRoll one way through the markup's converter.
    /// ShowExplorationGoldRollBinding reads the same flag without one, so the view can use the flag
    /// both as it is and converted.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ShowExplorationGoldRollConvertedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean>(
            getter: static source => (source.ShowExplorationGoldRoll, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ShowExplorationGoldRoll"),
            }
        );
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Same getter and handler as ShowExplorationGoldRollConvertedBinding, but the extension's
    /// converter is not carried over, so the target receives the bool itself.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ShowExplorationGoldRollBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean>(
            getter: static source => (source.ShowExplorationGoldRoll, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ShowExplorationGoldRoll"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Exposes AutoRollExplorationGoldCommand as an ICommand. The binding is read-only, so the view
    /// can invoke the command but never replace it.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase AutoRollExplorationGoldCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Windows.Input.ICommand> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Windows.Input.ICommand>(
            getter: static source => ((global::System.Windows.Input.ICommand) source.AutoRollExplorationGoldCommand, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "AutoRollExplorationGoldCommand"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Read-only ShowArtefactRoll flag without a converter, read again whenever the page raises a
    /// change for that name.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ShowArtefactRollBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean>(
            getter: static source => (source.ShowArtefactRoll, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ShowArtefactRoll"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Two-way string binding of ArtefactRoll, so a roll typed in the view is written back as text.
    /// No converter is copied, and the binding itself does no parsing.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ArtefactRollBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String>(
            getter: static source => (source.ArtefactRoll, true),
            setter: static (source, value) => source.ArtefactRoll = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ArtefactRoll"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Exposes AutoRollArtefactCommand to the view as an ICommand. The binding is read-only, so the
    /// command property is never assigned from the view.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase AutoRollArtefactCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Windows.Input.ICommand> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Windows.Input.ICommand>(
            getter: static source => ((global::System.Windows.Input.ICommand) source.AutoRollArtefactCommand, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "AutoRollArtefactCommand"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Page-level artefact roll error, two-way and without a converter. Its source is the page view
    /// model, unlike EntryArtefactRollErrorBinding, whose source is an IndependentOutcomeEntry.
    /// Which factory the markup uses decides whose error text is shown and edited.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ArtefactRollErrorBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String>(
            getter: static source => (source.ArtefactRollError, true),
            setter: static (source, value) => source.ArtefactRollError = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ArtefactRollError"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Same getter, setter and handler as ArtefactRollErrorBinding, differing only in the converter
    /// copied at the end. This lets one error string drive both an unconverted and a converted
    /// target.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ArtefactRollErrorConvertedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String>(
            getter: static source => (source.ArtefactRollError, true),
            setter: static (source, value) => source.ArtefactRollError = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "ArtefactRollError"),
            }
        );
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Read-only HasDistributedHeroExperienceGrant flag, passed to the target without a converter
    /// and read again when the page announces a change for that name.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase HasDistributedHeroExperienceGrantBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Boolean>(
            getter: static source => (source.HasDistributedHeroExperienceGrant, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "HasDistributedHeroExperienceGrant"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Two-way string binding of DistributedExperienceTotal. Edits in the view replace the
    /// property's string directly, with no converter in between.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase DistributedExperienceTotalBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String>(
            getter: static source => (source.DistributedExperienceTotal, true),
            setter: static (source, value) => source.DistributedExperienceTotal = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "DistributedExperienceTotal"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Exposes AutoRollDistributedExperienceCommand as an ICommand. The binding is read-only and
    /// has no converter.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase AutoRollDistributedExperienceCommandBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Windows.Input.ICommand> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Windows.Input.ICommand>(
            getter: static source => ((global::System.Windows.Input.ICommand) source.AutoRollDistributedExperienceCommand, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "AutoRollDistributedExperienceCommand"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Read-only nullable int DistributedExperienceRemaining, passed through the markup's
    /// converter. The getter reports success even when the value is null. For example, with a
    /// remaining value of null the converter receives null, and with 3 it receives 3, instead of
    /// the binding treating null as a missing value.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase DistributedExperienceRemainingConvertedBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Nullable<global::System.Int32>> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Nullable<global::System.Int32>>(
            getter: static source => (source.DistributedExperienceRemaining, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "DistributedExperienceRemaining"),
            }
        );
        // Copying the converter is what separates this factory from
        // DistributedExperienceRemainingBinding, which shares the same getter and handler.
        binding.Converter = extension.Converter;
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Same getter and handler as the Converted variant, but without a converter. A null remaining
    /// value reaches the target as null, and a value such as 5 arrives as the int 5.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase DistributedExperienceRemainingBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Nullable<global::System.Int32>> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.Nullable<global::System.Int32>>(
            getter: static source => (source.DistributedExperienceRemaining, true),
            setter: null,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "DistributedExperienceRemaining"),
            }
        );
        return binding;
    }
    #nullable  disable
    /// <summary>
    /// Two-way string binding of DistributedExperienceError without a converter. Whatever the view
    /// writes back replaces the page's error text.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase DistributedExperienceErrorBinding(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension)
    {
        global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String> binding = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, global::System.String>(
            getter: static source => (source.DistributedExperienceError, true),
            setter: static (source, value) => source.DistributedExperienceError = value,
            handlers: new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object>, string>[] {
                new((global::System.Func<global::MordheimLedgerApp.Features.Warbands.EndOfGame.EndOfGamePageViewModel, object?>)((source) => (object?)source), "DistributedExperienceError"),
            }
        );
        return binding;
    }
}
