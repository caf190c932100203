using UnityEngine;

namespace SelneRa.DebugPerformance
{
    /// <summary>
    /// An object's place in the scene, as its root's name, then each child's, joined by '/'.
    /// </summary>
    public static class ObjectPathExtensions
    {
        public static string GetObjectPath(this GameObject inObject)
        {
            Transform parent = inObject.transform.parent;
            return parent == null ? inObject.name : parent.gameObject.GetObjectPath() + "/" + inObject.name;
        }

        public static string GetObjectPath(this Component inComponent)
        {
            return inComponent.gameObject.GetObjectPath();
        }
    }
}
