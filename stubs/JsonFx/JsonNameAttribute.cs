// Stand-in for JsonFx.Json.JsonNameAttribute: the name a field or property has in JSON.
using System;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Enum)]
    public class JsonNameAttribute : Attribute
    {
        public string Name { get; private set; }

        public JsonNameAttribute(string name)
        {
            Name = name;
        }
    }
}
