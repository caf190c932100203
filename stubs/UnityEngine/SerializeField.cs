// Stand-in for UnityEngine.SerializeField: marks a private field as serialized (Instantiate copies it).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {

    }
}
