/*
 * Page whose code only loads its markup.
 */
namespace MordheimLedgerApp.Features.Library.WeaponItems.Library;

public partial class WeaponItemLibraryPage : ContentPage

{
	public WeaponItemLibraryPage()
	{
		InitializeComponent();
	}
}
