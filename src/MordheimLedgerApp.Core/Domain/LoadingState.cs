using CommunityToolkit.Mvvm.ComponentModel;

namespace MordheimLedgerApp.Core.Domain;

/// <summary>A view model's busy flag; spinners follow IsLoading.</summary>
public partial class LoadingState : ObservableObject
{
    [ObservableProperty] public partial bool IsLoading { get; set; }
}
