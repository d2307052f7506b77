/*
 * Code-behind for a XAML content view whose constructor only loads the markup.
 */
namespace MordheimLedgerApp.Features.Library.RacialProfiles;

public partial class RacialProfileView : ContentView
{
  public RacialProfileView()
  {
    // Builds the controls declared in the paired XAML file.
    InitializeComponent();
  }
}
