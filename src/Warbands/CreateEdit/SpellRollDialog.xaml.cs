using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

/// <summary>
/// A dialog for rolling a random spell from a magic school.
/// </summary>
public partial class SpellRollDialog
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SpellRollDialog"/> class.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    public SpellRollDialog(SpellRollDialogViewModel viewModel)
    {
        InitializeComponent();
        // Every binding in the XAML, including the commands and ResolvedSpell, resolves against
        // this view model.
        BindingContext = viewModel;
    }
}
