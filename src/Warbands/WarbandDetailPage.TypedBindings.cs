/*
 * Builds the page's typed bindings. Each static method takes the markup's binding extension and
 * returns a TypedBinding with three parts: a getter that reads a value straight from a typed
 * source, an optional setter that writes an edited value back, and a list of handlers. Each
 * handler names an object and the property on it whose change notification makes the binding read
 * again. The sources are WarriorRow for roster rows, WarriorSkill for skill chips and
 * WarbandDetailViewModel for the page itself. Paths through the view model's Warband can meet
 * null, so those getters fall back to null or 0 and those setters skip the write. Where the markup
 * gives one, a Converter or StringFormat is copied onto the binding before it is returned.
 */
#pragma warning disable
namespace MordheimLedgerApp.Features.Warbands;

public partial class WarbandDetailPage : Microsoft.Maui.Controls.ContentPage
{
 /// <summary>
 /// Binds a roster row's Skills collection. The getter hands back the row's own
 /// ObservableCollection, so skills added or removed in it reach the list through the collection's
 /// own change events. The single handler re-reads only when the row reports a change named Skills,
 /// meaning the whole collection was swapped.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase SkillsBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 // No setter, so the target can never put a different collection back into the row.
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarriorRow, global::System.Collections.ObjectModel.ObservableCollection<global::MordheimLedgerApp.Core.Models.WarriorSkill>> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow,(global::System.Collections.ObjectModel.ObservableCollection<global::MordheimLedgerApp.Core.Models.WarriorSkill> Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) =>
 {
 return(source.Skills, true);
 }
 ;

 // Each tuple pairs a function that picks the object to watch with the property name to listen for
 // on it; here the row itself is watched for Skills.
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarriorRow, global::System.Collections.ObjectModel.ObservableCollection<global::MordheimLedgerApp.Core.Models.WarriorSkill>>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source
 , "Skills")});

 }
 
 /// <summary>
 /// Binds a skill chip to the WarriorSkill object itself: the getter returns its source unchanged,
 /// so the target receives the whole skill rather than one of its members.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase SkillSelfBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Core.Models.WarriorSkill, global::MordheimLedgerApp.Core.Models.WarriorSkill> setter = null;

 global::System.Func<global::MordheimLedgerApp.Core.Models.WarriorSkill,(global::MordheimLedgerApp.Core.Models.WarriorSkill Property, bool Success)> getter = (global::MordheimLedgerApp.Core.Models.WarriorSkill source) =>
 {
 return(source, true);
 }
 ;
 // The handler array is empty, so nothing is watched and the value changes only when the binding's
 // source object itself is replaced.
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Core.Models.WarriorSkill, global::MordheimLedgerApp.Core.Models.WarriorSkill>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Core.Models.WarriorSkill, object>, string>[]{});

 }
 
 /// <summary>
 /// Binds a skill's category through two steps, skill.Item and then Item.Category, with a setter
 /// that writes into the nested item.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase SkillCategoryBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 // Writes the chosen category through the skill into its Item's Category.
 global::System.Action<global::MordheimLedgerApp.Core.Models.WarriorSkill, global::MordheimLedgerApp.Core.Models.Library.SkillCategory> setter = (global::MordheimLedgerApp.Core.Models.WarriorSkill source,global::MordheimLedgerApp.Core.Models.Library.SkillCategory value) =>
 {
 source.Item.Category = value;
 }
 ;

 global::System.Func<global::MordheimLedgerApp.Core.Models.WarriorSkill,(MordheimLedgerApp.Core.Models.Library.SkillCategory Property, bool Success)> getter = (global::MordheimLedgerApp.Core.Models.WarriorSkill source) =>
 {
 return(source.Item.Category, true);
 }
 ;
 // Two watch entries: the skill for a change of Item, so a newly assigned item is read, and the
 // current Item for a change of Category.
 var binding_14 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Core.Models.WarriorSkill, global::MordheimLedgerApp.Core.Models.Library.SkillCategory>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Core.Models.WarriorSkill, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Core.Models.WarriorSkill, object>, string>(
 (global::MordheimLedgerApp.Core.Models.WarriorSkill source) => source
 , "Item"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Core.Models.WarriorSkill, object>, string>(
 (global::MordheimLedgerApp.Core.Models.WarriorSkill source) => source.Item
 , "Category")});
 // Copies the markup's converter onto the binding, so the SkillCategory is converted before it
 // reaches the target and converted back before the setter runs.
 binding_14.Converter = extension.Converter;
 return binding_14;

 }
 
 /// <summary>
 /// Binds row.Warrior.GainsExperience two ways, so an edit lands on the Warrior model and not on
 /// the row.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase GainsExperienceBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarriorRow, bool> setter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source,bool value) =>
 {
 source.Warrior.GainsExperience = value;
 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) =>
 {
 return(source.Warrior.GainsExperience, true);
 }
 ;
 // Watches the row for Warrior being replaced and the current Warrior for GainsExperience; either
 // change makes the target read again.
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarriorRow, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source
 , "Warrior"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source.Warrior
 , "GainsExperience")});

 }
 
 /// <summary>
 /// Binds the warrior's Experience as an int, with the same watch pattern as GainsExperience: the
 /// row for Warrior, the warrior for Experience.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase ExperienceBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 // Assigns whatever int the target supplies; no range is enforced here.
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarriorRow, int> setter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source,int value) =>
 {
 source.Warrior.Experience = value;
 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow,(int Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) =>
 {
 return(source.Warrior.Experience, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarriorRow, int>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source
 , "Warrior"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source.Warrior
 , "Experience")});

 }
 
 /// <summary>
 /// Binds the warrior's IsHero flag two ways through the row.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase IsHeroBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarriorRow, bool> setter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source,bool value) =>
 {
 // Only the flag on the warrior changes. The view model fills Heroes and Henchmen by Kind, not by
 // this flag, so this write alone does not move the row between sections.
 source.Warrior.IsHero = value;
 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) =>
 {
 return(source.Warrior.IsHero, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarriorRow, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source
 , "Warrior"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarriorRow, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarriorRow source) => source.Warrior
 , "IsHero")});

 }
 
 /// <summary>
 /// Binds the current warband's name through the view model's Warband, which is DataStore.Current
 /// and may be null.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase WarbandNameBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, string> setter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source,string value) =>
 {
 // A null value is ignored, so the target can never set the name to null; an empty string still
 // passes.
 if (value is null)
 {
 return;
 }
 var t1 = source.Warband;
 // Read once into t1 so the null check and the write use the same warband. With no current warband
 // the edit is dropped.
 if (t1 is not null)
 {
 t1.Name = value;
 }

 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(string Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 // With no warband the getter yields null, still marked successful, so the target shows an empty
 // value instead of failing.
 return(source.Warband?.Name, true);
 }
 ;
 // Watching Warband on the view model fires only when the view model raises that name or the empty
 // name. Reload raises the empty name after refilling the lists, which makes every binding here
 // read again.
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, string>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Warband"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source.Warband
 , "Name")});

 }
 
 /// <summary>
 /// Binds the command the toolkit builds from Back(), which navigates the shell up one level. It is
 /// read-only and watched only for a change named BackCommand.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase BackCommandBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(global::System.Windows.Input.ICommand Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.BackCommand, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "BackCommand")});

 }
 
 /// <summary>
 /// Binds the shared LoadingState's IsLoading, which is true while Reload runs. Whatever the
 /// markup's converter does to that flag is applied before the target sees it.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase ValuesEnabledBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.Loading.IsLoading, true);
 }
 ;
 // Watches the view model for Loading and the LoadingState for IsLoading. Loading is get-only, so
 // its object never changes and the IsLoading entry is the one that carries new values.
 var binding_46 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Loading"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source.Loading
 , "IsLoading")});
 // Copies the markup's converter, so the target receives the converted flag rather than the raw
 // loading state.
 binding_46.Converter = extension.Converter;
 return binding_46;

 }
 
 /// <summary>
 /// Binds HasInventory, a computed flag that is true only when a current warband has at least one
 /// inventory item. It is re-read when the view model raises HasInventory or the empty name, as
 /// Reload does after the inventory dialog returns true.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase HasInventoryBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.HasInventory, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "HasInventory")});

 }
 /// <summary>
 /// Binds the command that opens the inventory dialog; the view model reloads afterwards only when
 /// the dialog returns true.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase ShowInventoryCommandBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(global::System.Windows.Input.ICommand Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.ShowInventoryCommand, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "ShowInventoryCommand")});

 }
 /// <summary>
 /// Binds HasGameInProgress, which is true while the current warband has a game in progress. The
 /// converter copied from the markup decides what the target finally gets.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase StartGameVisibleBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.HasGameInProgress, true);
 }
 ;
 // Re-read when the view model raises HasGameInProgress, which its handler on the warband's
 // PropertyChanged does after every warband change.
 var binding_42 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "HasGameInProgress")});
 binding_42.Converter = extension.Converter;
 return binding_42;

 }
 /// <summary>
 /// Binds the command that opens the start-game dialog with the active rows of the four roster
 /// lists.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase StartGameCommandBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(global::System.Windows.Input.ICommand Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.StartGameCommand, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "StartGameCommand")});

 }
 /// <summary>
 /// Binds the same HasGameInProgress flag as StartGameVisibleBinding but copies no converter, so
 /// the target receives the flag as it is.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase EndOfGameVisibleBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.HasGameInProgress, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "HasGameInProgress")});

 }
 /// <summary>
 /// Binds the command that navigates the shell to the endofgame route.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase EndOfGameCommandBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(global::System.Windows.Input.ICommand Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.EndOfGameCommand, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "EndOfGameCommand")});

 }
 /// <summary>
 /// Same source path and converter handling as ValuesEnabledBinding. Each call builds a fresh
 /// TypedBinding, so the two never share an instance.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase InventoryEnabledBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.Loading.IsLoading, true);
 }
 ;
 var binding_90 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Loading"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source.Loading
 , "IsLoading")});
 binding_90.Converter = extension.Converter;
 return binding_90;

 }
 
 /// <summary>
 /// Binds the current warband's Treasury as an int, two ways, through the view model's nullable
 /// Warband.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase TreasuryBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, int> setter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source,int value) =>
 {
 // With no current warband the edit is dropped rather than stored anywhere.
 var t1 = source.Warband;
 if (t1 is not null)
 {
 t1.Treasury = value;
 }

 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(int Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 // The ?? 0 turns a missing warband into 0, so the int target always gets a number.
 return(source.Warband?.Treasury ?? 0, true);
 }
 ;
 var binding_86 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, int>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Warband"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source.Warband
 , "Treasury")});
 // Copies the markup's StringFormat, so the number is shown as the markup formats it rather than
 // as a bare int.
 binding_86.StringFormat = extension.StringFormat;
 return binding_86;

 }
 
 /// <summary>
 /// Same shape as TreasuryBinding, applied to the shard count: a null-guarded setter, 0 when there
 /// is no warband, and the markup's StringFormat kept.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase WyrdstoneShardsBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, int> setter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source,int value) =>
 {
 var t1 = source.Warband;
 if (t1 is not null)
 {
 t1.WyrdstoneShards = value;
 }

 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(int Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.Warband?.WyrdstoneShards ?? 0, true);
 }
 ;
 var binding_98 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, int>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Warband"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source.Warband
 , "WyrdstoneShards")});
 binding_98.StringFormat = extension.StringFormat;
 return binding_98;

 }
 
 /// <summary>
 /// Binds the view model's Rating, which forwards to the current warband's Rating. The watched path
 /// stops at the view model, so only a view-model notification named Rating or the empty name
 /// refreshes it, never one raised by the warband alone.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase RatingBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, int> setter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source,int value) =>
 {
 // Goes through the view model's Rating setter, which writes to the current warband.
 source.Rating = value;
 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(int Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.Rating, true);
 }
 ;
 var binding_40 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, int>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Rating")});
 // Copies the markup's StringFormat, so the rating is shown as the markup formats it.
 binding_40.StringFormat = extension.StringFormat;
 return binding_40;

 }
 
 /// <summary>
 /// Binds HasNextGameNote, which is true when the current warband's NextGameNote is neither null
 /// nor empty; whitespace alone counts as a note. The view model raises it after every warband
 /// property change.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase HasNextGameNoteBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.HasNextGameNote, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "HasNextGameNote")});

 }
 
 /// <summary>
 /// Binds NextGameNote two ways. Unlike the name binding, a null coming from the target is written
 /// through and clears the note.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase NextGameNoteBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, string> setter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source,string value) =>
 {
 var t1 = source.Warband;
 if (t1 is not null)
 {
 t1.NextGameNote = value;
 }

 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(string Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 // With no warband the getter gives null, which HasNextGameNote also treats as no note.
 return(source.Warband?.NextGameNote, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, string>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "Warband"), new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source.Warband
 , "NextGameNote")});

 }
 
 /// <summary>
 /// Binds the command that sets ShowHistory to false, switching the page back to the roster.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase ShowRosterCommandBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(global::System.Windows.Input.ICommand Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.ShowRosterCommand, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "ShowRosterCommand")});

 }
 
 /// <summary>
 /// Binds ShowHistory two ways. It is an observable property, so a change made by the commands or
 /// by the target notifies the other side.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase ShowHistoryBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool> setter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source,bool value) =>
 {
 source.ShowHistory = value;
 }
 ;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(bool Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.ShowHistory, true);
 }
 ;
 var binding_62 = new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, bool>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "ShowHistory")});
 // Copies the markup's converter, so the target can receive a value derived from ShowHistory
 // rather than the bare flag.
 binding_62.Converter = extension.Converter;
 return binding_62;

 }
 
 /// <summary>
 /// Binds the command that sets ShowHistory to true, switching the page to the history view.
 /// </summary>
 internal static global::Microsoft.Maui.Controls.BindingBase ShowHistoryTabCommandBinding
 (global::Microsoft.Maui.Controls.Xaml.BindingExtension extension
 )
 {
 global::System.Action<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand> setter = null;

 global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel,(global::System.Windows.Input.ICommand Property, bool Success)> getter = (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) =>
 {
 return(source.ShowHistoryTabCommand, true);
 }
 ;
 return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, global::System.Windows.Input.ICommand>(getter, setter, new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>[]{new global::System.Tuple<global::System.Func<global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel, object>, string>(
 (global::MordheimLedgerApp.Features.Warbands.WarbandDetailViewModel source) => source
 , "ShowHistoryTabCommand")});

 }
}
