// Stand-in for UnityEngine.ScriptableObject: a data asset; Resources.Load fills one from a JSON file.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = "";
            Host.Messenger.Call(instance, "Awake");
            Host.Messenger.Call(instance, "OnEnable");
            return instance;
        }
    }
}
