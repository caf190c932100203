using JsonFx.Json;

/// <summary>
/// The game's JSON helpers: reads a type from JSON (Get, or text.FromJson) and writes it (Set).
/// </summary>
public static class JSONDeserializer
{
    public static T Get<T>(string inJson)
    {
        return JsonReader.Deserialize<T>(inJson);
    }

    public static string Set<T>(T inObject)
    {
        return JsonWriter.Serialize(inObject);
    }

    public static T FromJson<T>(this string inJson)
    {
        return Get<T>(inJson);
    }
}
