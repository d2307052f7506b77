using MordheimLedgerApp.Components;
using MordheimLedgerApp.Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Extensions;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

public partial class WarbandEditDialog : DialogContent<bool>
{
    /// <summary>
    /// Binding context is never assigned here; the XAML expects a WarbandEditDialogViewModel
    /// supplied elsewhere.
    /// </summary>
    public WarbandEditDialog()
    {
        InitializeComponent();
    }
}
