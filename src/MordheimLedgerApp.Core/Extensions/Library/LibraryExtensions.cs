using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Core.Extensions.Library;

public static class LibraryExtensions
{
    /// <summary>The entry with this id (e.g. a warrior's ArchetypeId), or null.</summary>
    public static T? ById<T>(this IEnumerable<T> items, string id) where T : LibraryItem => items.FirstOrDefault(x => x.Id == id);
}
