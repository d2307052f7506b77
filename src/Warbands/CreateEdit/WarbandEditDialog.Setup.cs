/*
 * Fills the dialog's step and footer placeholders with views built in code, then follows whichever
 * WarbandEditDialogViewModel is the binding context so the archetype entry is unfocused and
 * refocused whenever its Archetype becomes non-null.
 */
namespace MordheimLedgerApp.Features.Warbands.CreateEdit;

using Components.Dialogs;
using MordheimLedgerApp.Core.Models.Library;
using MordheimLedgerApp.Core.Services.Library;

public partial class WarbandEditDialog : DialogContent<bool>
{
    private WarbandEditDialogViewModel? _vm;

    public WarbandEditDialog()
    {
        InitializeComponent();
        // The steps, recap and footer built in code go where the XAML leaves room for them.
        RecruitmentStep.Content = new VerticalStackLayout { Spacing = 8, Children = { BuildRecruitmentLayout(), ErrorLabel(NamesErrorBinding(), NamesErrorBinding(new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter())) } };
        HiredSwordNamesStep.Content = BuildHiredSwordNamesStep();
        RecapStep.Content = new VerticalStackLayout { Spacing = 8, Children = { BuildRecapSection(), BuildRecapRoster() } };
        Footer.Content = BuildFooter();
    }

    protected override void OnBindingContextChanged()
    {
        // Detach from the previous view model first, so a replaced context no longer calls back
        // into this dialog.
        if (_vm is not null)
        {
            _vm.PropertyChanged -= OnVmPropertyChanged;
        }

        // A context of any other type leaves _vm null, so no handler gets attached.
        _vm = BindingContext as WarbandEditDialogViewModel;

        if (_vm is not null)
        {
            _vm.PropertyChanged += OnVmPropertyChanged;
        }

        base.OnBindingContextChanged();
    }

    private void OnVmPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only Archetype changes count; a null Archetype leaves focus untouched.
        if (e.PropertyName != nameof(WarbandEditDialogViewModel.Archetype) || _vm?.Archetype is null)
        {
            return;
        }

        // Queued on the dispatcher, so the focus cycle runs after this change notification returns
        // rather than inside it.
        Dispatcher.Dispatch(() =>
        {
            ArchetypeEntry.Unfocus();
            ArchetypeEntry.Focus();
        });
    }
}
