/*
 * Builds the page's XAML-defined controls, then binds them to the injected onboarding view model.
 */
using Microsoft.Maui.Controls;

namespace MordheimLedgerApp.Features.Onboarding;

public partial class OnboardingPage : ContentPage
{
    public OnboardingPage(OnboardingViewModel vm)
    {
        InitializeComponent();
        // Child controls inherit this context, so their bindings resolve against the view model.
        BindingContext = vm;
    }
}
