// Stand-in for UnityEngine.Object: base of every engine object. A destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextId;
        private readonly int mInstanceId = ++sNextId;
        internal bool mDestroyed;
        private string mName;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return mName;
        }

        internal virtual void SetName(string value)
        {
            mName = value;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.mDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsNull(this);
            }
            // A destroyed object passed as other is compared by reference here, so two different
            // destroyed objects are not Equals in this stub, unlike Unity, where Equals counts
            // both as null and returns true; the == operator still treats them as equal.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return mInstanceId;
        }

        public override string ToString()
        {
            return (mName ?? "") + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        /// <summary>The host builds one scene and never loads another, so every object already outlives a load.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal virtual Object CloneObject()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Cloner.Clone(original, null);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Object copy = Instantiate(original, position, rotation);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null)
            {
                t.SetParent(parent, true);
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>The array is made of the asked type, as the engine's is (callers cast it with `as T[]`).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = Engine.AllObjects(type, false).ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }
    }
}
