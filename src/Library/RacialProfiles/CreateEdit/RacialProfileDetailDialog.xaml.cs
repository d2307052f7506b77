/*
 * Builds a DialogContent<bool> view from its XAML and binds it to the view model its caller
 * supplies.
 */
using MordheimLedgerApp.Components.Dialogs;

namespace MordheimLedgerApp.Features.Library.RacialProfiles.CreateEdit
{
    public partial class RacialProfileDetailDialog : DialogContent<bool>
    {
        public RacialProfileDetailDialog(RacialProfileDetailDialogViewModel viewModel)
        {
            InitializeComponent();
            // Bindings declared in the XAML resolve against this view model.
            BindingContext = viewModel;
        }
    }
}
