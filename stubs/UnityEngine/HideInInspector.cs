// Stand-in for UnityEngine.HideInInspector: inspector attribute, no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {

    }
}
