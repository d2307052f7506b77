namespace RpgAwesome;

/// <summary>RpgAwesome glyphs named by the end-of-game views.</summary>
public static class RpgAwesome
{
    public const string Weight = "\uea1d";
}
