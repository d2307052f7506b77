using System.Windows.Input;

namespace MordheimLedgerApp.Components.Lists;

/// <summary>
/// An editable list of library entries as chips: tapping one runs ItemTappedCommand with it, × runs
/// RemoveCommand with it, + runs AddCommand.
/// </summary>
public class EditableItemList : ChipListView
{
    public static readonly BindableProperty ItemTappedCommandProperty = CommandProperty;

    public ICommand? ItemTappedCommand { get => Command; set => Command = value; }

    /// <summary>The entries' property the chips show; chips show an entry's Name.</summary>
    public string DisplayMemberPath { get; set; } = "Name";
}
