using System.Windows.Input;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Features.Library.DramatisPersonae.CreateEdit;

/// <summary>A pair hired as one: its description, its members' profiles (each opens its card) and its rules.</summary>
public class DramatisPersonaPairDetailDialogViewModel(DramatisPersona item) : LibraryDetailDialogViewModel<DramatisPersona>(item)
{
    public List<DramatisPersona> Profiles => Item.Profiles;
    public ICommand ShowProfileDetailCommand => ShowDetailCommand;
    public ICommand ShowSpecialRuleDetailCommand => ShowDetailCommand;
}
