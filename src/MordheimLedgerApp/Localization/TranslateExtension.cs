using MordheimLedgerApp.Extensions;

namespace MordheimLedgerApp.Localization;

/// <summary><c>{localization:Translate X}</c>: the same binding as <see cref="LocExtension"/>.</summary>
public class TranslateExtension : LocExtension;
