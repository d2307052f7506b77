namespace MordheimLedgerApp.Features.Warbands.EndOfGame.Steps;

using Microsoft.Maui.Controls.Xaml;
using MordheimLedgerApp.Features.Warbands.Shared.Steps;
using MordheimLedgerApp.Shared.Foundation;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ExplorationResultStepView : ContentView
{
    /// <summary>
    /// Code-behind is a view only; the bound EndOfGamePageViewModel supplies all data and commands.
    /// </summary>
    public ExplorationResultStepView()
    {
        // Loads the compiled XAML, including row templates and the minus/plus experience buttons.
        InitializeComponent();
    }
}
