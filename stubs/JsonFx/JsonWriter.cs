// Stand-in for JsonFx.Json.JsonWriter: writes public fields and properties as JSON, honouring JsonName and
// JsonIgnore; the writing is handed to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, JsonReader.Settings);
        }
    }
}
