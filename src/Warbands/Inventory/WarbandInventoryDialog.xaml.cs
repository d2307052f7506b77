/*
 * Dialog content yielding a bool result, whose XAML layout is built and then bound to a supplied
 * view model.
 */
using MordheimLedgerApp.Components;
using MordheimLedgerApp.Core.Models;
using MordheimLedgerApp.Features.Library.Skills;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;

namespace MordheimLedgerApp.Features.Warbands.Inventory;

public partial class WarbandInventoryDialog : MordheimLedgerApp.Components.Dialogs.DialogContent<bool>
{
    public WarbandInventoryDialog(WarbandInventoryDialogViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in the XAML resolve against this view model.
        BindingContext = viewModel;
    }
}
