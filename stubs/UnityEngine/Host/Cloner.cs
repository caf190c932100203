// Engine stand-in internals: Object.Instantiate, a deep copy of a GameObject tree with its components'
// serialized fields; references to objects inside the copied tree point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Host
{
    public static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                return original.CloneObject();
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.sSuspendLifecycle++;
            GameObject copy;
            try
            {
                copy = CopyTree(sourceGo, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component source && !(source is Transform))
                    {
                        CopyFields(source, (Component)pair.Value, map);
                    }
                }
                copy.name = sourceGo.name + "(Clone)";
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
            }
            finally
            {
                Engine.sSuspendLifecycle--;
            }
            Engine.AwakeTree(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.mActiveSelf = source.mActiveSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.mComponents)
            {
                if (!(c is Transform) && !c.mDestroyed)
                {
                    Component added = (Component)Activator.CreateInstance(c.GetType(), true);
                    added.mGameObject = copy;
                    copy.mComponents.Add(added);
                    map[c] = added;
                    Engine.ComponentAdded(added);
                }
            }
            foreach (Transform child in source.transform.mChildren)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        public static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || (field.Attributes & FieldAttributes.NotSerialized) != 0)
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour sb)
            {
                ((Behaviour)target).enabled = sb.enabled;
            }
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType ? !field.IsInitOnly : IsSerialized(field))
                    {
                        field.SetValue(target, Remap(field.GetValue(source), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : value;
            }
            // An array of a value type, such as int[] or Vector3[], skips this branch and is
            // returned as the same array, so the original and the clone share it. Unity's
            // Instantiate gives the clone its own array.
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a [Serializable] class, is shared
            // between the original and the clone here, where Unity copies it by value. A public
            // field of a type Unity does not serialize, such as a Dictionary, is copied too.
            return value;
        }
    }
}
