using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.MagicSchools.CreateEdit;

/// <summary>A spell of the school being edited: name, roll, difficulty, description.</summary>
public partial class SpellEditDialog : DialogContent<bool>
{
    public SpellEditDialog(SpellEditDialogViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
