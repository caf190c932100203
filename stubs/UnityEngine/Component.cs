// Stand-in for UnityEngine.Component: a part of a GameObject; forwards lookups and messages to it.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject == null ? null : mGameObject.transform; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        /// <summary>
        /// A component with no GameObject keeps its own name here; in Unity every component belongs
        /// to a GameObject and shares its name.
        /// </summary>
        internal override string GetName()
        {
            return mGameObject == null ? base.GetName() : mGameObject.name;
        }

        internal override void SetName(string value)
        {
            if (mGameObject == null)
            {
                base.SetName(value);
            }
            else
            {
                mGameObject.name = value;
            }
        }

        public bool CompareTag(string value)
        {
            return mGameObject.CompareTag(value);
        }

        public Component GetComponent(Type type)
        {
            return mGameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return mGameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return mGameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return mGameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return mGameObject.GetComponentsInChildren(type, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return mGameObject.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return mGameObject.GetComponentsInParent<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            mGameObject.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            mGameObject.BroadcastMessage(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            mGameObject.SendMessageUpwards(methodName, value, options);
        }
    }
}
