namespace MordheimLedgerApp;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
    }
}
