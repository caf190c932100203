// Engine stand-in internals: finds a script's message methods (Awake, Update, OnClick...) by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Host
{
    public static class Messenger
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<(Type, string, int), MethodInfo> sCache = new Dictionary<(Type, string, int), MethodInfo>();

        public static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (!sCache.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                sCache[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message; an exception is logged as the engine does and the loop goes on.</summary>
        public static object Call(object target, string name, object arg = null, bool hasArg = false)
        {
            object[] args = arg as object[];
            MethodInfo method = args != null ? Find(target.GetType(), name, args.Length) : null;
            if (method == null && hasArg)
            {
                method = Find(target.GetType(), name, 1);
                args = new[] { arg };
            }
            if (method == null)
            {
                args = null;
                method = Find(target.GetType(), name, 0);
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour behaviour && IsLifecycle(name))
                {
                    behaviour.StartCoroutine(routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static bool IsLifecycle(string name)
        {
            // Awake and OnEnable are in this list, so either one returning IEnumerator runs as a
            // coroutine here. Unity does that for Start but not for Awake or OnEnable.
            return name == "Start" || name == "Awake" || name == "OnEnable";
        }

        internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                foreach (Component c in go.mComponents.ToArray())
                {
                    int argCount = value is object[] args ? args.Length : 1;
                    if (c is MonoBehaviour && !c.mDestroyed && (Find(c.GetType(), name, argCount) != null || Find(c.GetType(), name, 0) != null))
                    {
                        received = true;
                        Call(c, name, value, true);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }
    }
}
