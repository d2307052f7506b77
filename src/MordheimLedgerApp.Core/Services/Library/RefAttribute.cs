/*
 * Lets JSON store references to library entries by id. The attribute names RefConverter, whose
 * factory picks a converter for each marked property's type: one for a single entry, another for a
 * list of them. Both converters write ids and read them back as new stubs.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using MordheimLedgerApp.Core.Models.Library;

namespace MordheimLedgerApp.Core.Services.Library;

/// <summary>
/// Marks a property holding library entries that live in their own list: the JSON keeps only
/// their ids. Reading gives stubs that carry just the Id; DataStore.Load links them to the entries.
/// </summary>
public sealed class RefAttribute() : JsonConverterAttribute(typeof(RefConverter));

public sealed class RefConverter : JsonConverterFactory
{
    /// <summary>
    /// Accepts any type; only properties carrying the attribute reach it.
    /// </summary>
    public override bool CanConvert(Type type) => true;

    /// <summary>
    /// Generic types are taken as lists of their first type argument. List&lt;SpecialRule&gt;
    /// becomes ListRef&lt;List&lt;SpecialRule&gt;, SpecialRule&gt;, while EquipmentList becomes
    /// ItemRef&lt;EquipmentList&gt;.
    /// </summary>
    public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options) =>
        (JsonConverter)Activator.CreateInstance(type.IsGenericType
            ? typeof(ListRef<,>).MakeGenericType(type, type.GetGenericArguments()[0])
            : typeof(ItemRef<>).MakeGenericType(type))!;

    private sealed class ItemRef<T> : JsonConverter<T> where T : LibraryItem, new()
    {
        public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => new() { Id = reader.GetString()! };

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => writer.WriteStringValue(value.Id);
    }

    private sealed class ListRef<TList, T> : JsonConverter<TList> where TList : ICollection<T>, new() where T : LibraryItem, new()
    {
        public override TList Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
        {
            var list = new TList();
            // Reads past the opening bracket one token at a time until the array ends; an empty
            // array gives an empty list.
            while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                list.Add(new T { Id = reader.GetString()! });
            return list;
        }

        public override void Write(Utf8JsonWriter writer, TList value, JsonSerializerOptions options)
        {
            writer.WriteStartArray();
            foreach (var item in value)
                writer.WriteStringValue(item.Id);
            writer.WriteEndArray();
        }
    }
}
