// Stand-in for the JsonFx copy bundled with the A* Pathfinding Project (Pathfinding.Serialization.JsonFx): the same
// reader as JsonFx.Json's.
namespace Pathfinding.Serialization.JsonFx
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string json)
        {
            return global::JsonFx.Json.JsonReader.Deserialize<T>(json);
        }
    }
}
