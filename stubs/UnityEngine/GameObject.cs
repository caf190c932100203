// Stand-in for UnityEngine.GameObject: a named node holding components, with its Transform first.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        private readonly Transform mTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mTransform.mAwoken = true;
            mComponents.Add(mTransform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = mTransform.parent;
                return mActiveSelf && !mDestroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (value == mActiveSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.ActiveChanged(this, !was);
            }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return mTransform;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.mGameObject = this;
            mComponents.Add(component);
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Engine.ComponentAdded(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            return mComponents.FirstOrDefault(c => !c.mDestroyed && c.GetType().Name == type);
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return mComponents.Where(c => !c.mDestroyed && type.IsInstanceOfType(c)).ToArray();
        }

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in mTransform.mChildren.ToArray())
            {
                foreach (GameObject go in child.gameObject.SelfAndDescendants(includeInactive))
                {
                    yield return go;
                }
            }
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            if (!includeInactive && !activeInHierarchy)
            {
                // Unity still searches an inactive root when asked directly for inactive ones only.
                return found.ToArray();
            }
            foreach (GameObject go in SelfAndDescendants(includeInactive))
            {
                found.AddRange(go.GetComponents(type));
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        /// <summary>
        /// Walks the parents without checking whether each object is active, unlike Unity's
        /// parameterless GetComponentInParent, which returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    found.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Messenger.Send(new[] { this }, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Messenger.Send(SelfAndDescendants(false).ToArray(), methodName, value, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                chain.Add(t.gameObject);
            }
            Messenger.Send(chain.ToArray(), methodName, value, options);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                string first = path.Split('/')[0];
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.activeInHierarchy && root.name == first)
                    {
                        Transform found = path.Length == first.Length ? root.transform : root.transform.Find(path.Substring(first.Length + 1));
                        if (found != null && found.gameObject.activeInHierarchy)
                        {
                            return found.gameObject;
                        }
                    }
                }
                return null;
            }
            return Engine.GameObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that no project defines simply matches nothing here, unlike Unity, which throws
        /// for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.GameObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        /// <summary>The editor's static flag (for baking); kept, nothing reads it at run time.</summary>
        public bool isStatic { get; set; }
    }
}
