/*
 * Code-behind whose constructor only loads the layout declared in XAML.
 */
namespace MordheimLedgerApp.Features.Library.WarriorArchetypes;

public partial class WarriorArchetypeSelectorView : ContentView
{
    public WarriorArchetypeSelectorView()
    {
        // Without this call the XAML-declared content is never built.
        InitializeComponent();
    }
}
