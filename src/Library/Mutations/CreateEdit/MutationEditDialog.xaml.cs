/*
 * Dialog view with a bool result, bound to the view model passed to its constructor.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Mutations.CreateEdit;

public partial class MutationEditDialog : DialogContent<bool>
{
	public MutationEditDialog(MutationEditDialogViewModel viewModel)
	{
		InitializeComponent();
		// The view model is assigned after the XAML controls are created.
		BindingContext = viewModel;
	}
}
