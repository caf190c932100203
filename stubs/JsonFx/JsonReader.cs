// Stand-in for JsonFx.Json.JsonReader: reads JSON into a type (honouring JsonName and JsonIgnore) or, untyped,
// into Dictionary<string, object>, int/long/double/bool/string and typed arrays (bool[], int[], double[], string[]),
// as JsonFx does; the parsing is handed to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new AttributeResolver() };

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public static object Deserialize(string json)
        {
            return ToPlain(JToken.Parse(json));
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    object[] items = token.Select(ToPlain).ToArray();
                    if (items.Length > 0 && items.All(i => i is bool)) return items.Cast<bool>().ToArray();
                    if (items.Length > 0 && items.All(i => i is int)) return items.Cast<int>().ToArray();
                    if (items.Length > 0 && items.All(i => i is int || i is double)) return items.Select(Convert.ToDouble).ToArray();
                    if (items.Length > 0 && items.All(i => i is string)) return items.Cast<string>().ToArray();
                    return items;
                case JTokenType.Integer:
                    long whole = token.Value<long>();
                    return whole >= int.MinValue && whole <= int.MaxValue ? (object)(int)whole : whole;
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        /// <summary>Public fields and properties, named by JsonName, without the JsonIgnore ones.</summary>
        private class AttributeResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                JsonNameAttribute name = member.GetCustomAttribute<JsonNameAttribute>();
                if (name != null)
                {
                    property.PropertyName = name.Name;
                }
                property.Ignored |= member.IsDefined(typeof(JsonIgnoreAttribute));
                return property;
            }
        }
    }
}
