// Stand-in for UnityEngine.ExecuteInEditMode: editor attribute, no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {

    }
}
