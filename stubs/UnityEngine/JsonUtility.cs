// Stand-in for UnityEngine.JsonUtility: reads and writes an object's serialized fields (public or [SerializeField]),
// through Newtonsoft.Json. A field holding an engine asset is written as its name and read back as a blank asset of that name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(Host.Cloner.IsSerialized));
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                JsonContract contract = base.CreateContract(objectType);
                if (typeof(Object).IsAssignableFrom(objectType) && !typeof(ScriptableObject).IsAssignableFrom(objectType))
                {
                    contract.Converter = new AssetNameConverter();
                }
                return contract;
            }
        }

        private class AssetNameConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                return Resources.Placeholder(objectType, reader.Value as string);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(((Object)value).name);
            }
        }

        private static readonly JsonSerializerSettings sSettings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, sSettings);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            // Unity's FromJson refuses every UnityEngine.Object type, MonoBehaviour included, with
            // this exception, but this stub refuses only ScriptableObject and passes other engine
            // types on to Newtonsoft.
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            }
            // Newtonsoft also fills Dictionary fields, which Unity's serializer leaves out.
            return JsonConvert.DeserializeObject(json, type, sSettings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, sSettings);
        }
    }
}
