/*
 * Dialog content typed on bool that builds its XAML layout, then binds it to the supplied view
 * model.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae.CreateEdit;

public partial class DramatisPersonaEditDialog : DialogContent<bool>
{
	public DramatisPersonaEditDialog(DramatisPersonaEditDialogViewModel viewModel)
	{
		InitializeComponent();
		// Set after InitializeComponent so the created XAML elements inherit this context.
		BindingContext = viewModel;
	}
}
