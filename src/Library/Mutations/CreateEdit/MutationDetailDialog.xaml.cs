using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.Mutations.CreateEdit;

/// <summary>
/// Content pane defining the XAML layout for the Mutation Detail modal.
/// </summary>
public partial class MutationDetailDialog : DialogContent<bool>
{
  /// <summary>
  /// Initializes a new instance of the <see cref="MutationDetailDialog"/> class.
  /// </summary>
  /// <param name="viewModel">The bound MutationDetailDialogViewModel.</param>
  public MutationDetailDialog(MutationDetailDialogViewModel viewModel)
  {
    InitializeComponent();
    // The XAML compiles its bindings against MutationDetailDialogViewModel, so title, cost,
    // description and commands all read from this object.
    BindingContext = viewModel;
  }
}
