using CommunityToolkit.Maui.Views;

namespace MordheimLedgerApp.Features.Library.MagicSchools;

public partial class MagicSchoolView : MordheimLedgerApp.Components.BaseChildView
{
    /// <summary>
    /// Sets no BindingContext; bindings resolve against the view model inherited from the page.
    /// </summary>
    public MagicSchoolView()
    {
        InitializeComponent();
    }
}
