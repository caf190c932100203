// Stand-in for JsonFx.Json.JsonIgnoreAttribute: a field or property left out of JSON.
using System;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
    }
}
