namespace MordheimLedgerApp.Features.Library.Races;

/// <summary>
/// Library view listing <see cref="RaceRow"/> entries with add/edit/delete buttons.
/// </summary>
public partial class RaceView : ContentView
{
    /// <summary>
    /// All list, selection and button behaviour comes from bindings in the XAML.
    /// </summary>
    public RaceView()
    {
        InitializeComponent();
    }
}
