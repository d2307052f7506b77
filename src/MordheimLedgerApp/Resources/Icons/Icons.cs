namespace MordheimLedgerApp.Resources.Icons;

/// <summary>FontAwesome glyphs the views name.</summary>
public static class FontAwesomeIcons
{
    public const string CircleInfo = "\uf05a";
    public const string Plus = "+";
    public const string Pencil = "\uf304";
    public const string Trash = "\uf1f8";
    public const string CircleCheck = "\uf058";
    public const string CircleXmark = "\uf057";
}

/// <summary>RpgAwesome glyphs the views name.</summary>
public static class RpgAwesomeIcons
{
    public const string Book = "\ue947";
}
