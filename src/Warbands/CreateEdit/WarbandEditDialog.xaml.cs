using MordheimLedgerApp.Core.Extensions.Library;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.Browse;
using MordheimLedgerApp.Features.Library.WarriorArchetypes.CreateEdit;
using MordheimLedgerApp.Features.Warbands.CreateEdit;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : Components.Dialogs.DialogContent<bool>
{
    /// <summary>
    /// Dialog result is a bool; the view model is injected and becomes the binding context for the
    /// XAML bindings.
    /// </summary>
    public WarbandEditDialog(WarbandEditDialogViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so the XAML-built bindings resolve against this view
        // model.
        BindingContext = viewModel;
    }

}
