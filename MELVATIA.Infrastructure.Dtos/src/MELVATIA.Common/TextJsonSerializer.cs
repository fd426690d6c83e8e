using System.Text.Json;

namespace MELVATIA.Common;

/// <summary>
/// Serializes objects to and from JSON text with System.Text.Json.
/// </summary>
public static class TextJsonSerializer
{
    /// <summary>
    /// Web defaults: camelCase names and case-insensitive reading. A single instance is shared so
    /// the options are not rebuilt on every call.
    /// </summary>
    private static readonly JsonSerializerOptions defaultOptions = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// Serializes the object to JSON.
    /// </summary>
    public static string SerializeJson<T>(this T obj, JsonSerializerOptions options = null)
    {
        return JsonSerializer.Serialize(obj, options ?? defaultOptions);
    }

    /// <summary>
    /// Deserializes the JSON text; an empty text gives the default value.
    /// </summary>
    public static T DeserializeJson<T>(this string json, JsonSerializerOptions options = null)
    {
        // Null or whitespace text gives default(T) without calling the parser.
        return string.IsNullOrWhiteSpace(json) ? default : JsonSerializer.Deserialize<T>(json, options ?? defaultOptions);
    }
}
