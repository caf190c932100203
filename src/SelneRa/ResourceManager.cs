using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SelneRa
{
    /// <summary>
    /// Loads the game's data files and objects by path and hands each to its handler; what is loaded stays
    /// cached until unloaded.
    /// </summary>
    public static class ResourceManager
    {
        public delegate void ResourceEventHandler(ResourceEvent inEvent, string inURL, object inObject, object inUserData);

        public enum ResourceType
        {
            Object,
            Text
        }

        private static Dictionary<string, object> mLoaded = new Dictionary<string, object>();

        public static string pCurrentLevel
        {
            get
            {
                return SceneManager.GetActiveScene().name;
            }
        }

        /// <summary>
        /// A text file is handed on as its text, anything else as the loaded object; the handler is told ERROR
        /// when nothing is found at the path.
        /// </summary>
        public static void Load(string inURL, ResourceEventHandler inHandler, ResourceType inType = ResourceType.Object, object userData = null, bool forceOldFallback = false)
        {
            object loaded;
            if (!mLoaded.TryGetValue(inURL, out loaded))
            {
                if (inType == ResourceType.Text)
                {
                    string path = Path.ChangeExtension(inURL, null);
                    TextAsset text = Resources.Load<TextAsset>(path);
                    loaded = text != null ? text.text : null;
                }
                else
                {
                    Object asset = Resources.Load(inURL);
                    loaded = asset != null ? asset : null;
                }
                if (loaded != null)
                {
                    mLoaded[inURL] = loaded;
                }
            }
            inHandler(loaded != null ? ResourceEvent.COMPLETE : ResourceEvent.ERROR, inURL, loaded, userData);
        }

        public static T LoadFromResources<T>(string inPath) where T : Object
        {
            return Resources.Load<T>(inPath);
        }

        /// <summary>Drops the cached object; inUnloadAll destroys it too, inUnloadUnused also frees unused assets.</summary>
        public static void Unload(string inURL, bool inUnloadAll = false, bool inUnloadUnused = false)
        {
            object loaded;
            if (mLoaded.TryGetValue(inURL, out loaded) && inUnloadAll && loaded is Object)
            {
                Object.Destroy((Object)loaded);
            }
            mLoaded.Remove(inURL);
            if (inUnloadUnused)
            {
                UnloadUnusedAssets();
            }
        }

        public static void UnloadUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
        }

        /// <summary>An asset bundle (.unity3d) loads as an object, any other file as text.</summary>
        public static ResourceType GetResourceType(string inURL)
        {
            return inURL.EndsWith(".unity3d") ? ResourceType.Object : ResourceType.Text;
        }

        public static bool IsCached(string inURL, ResourceType inType)
        {
            return mLoaded.ContainsKey(inURL);
        }

        /// <summary>Whether the app holds the asset itself (no download needed).</summary>
        public static bool IsShippedWithApp(string inURL)
        {
            return Resources.Load(inURL) != null;
        }

        /// <summary>Keeps a loaded bundle for later loads: what is loaded stays cached here already.</summary>
        public static void CacheBundle(string inURL)
        {
        }

        /// <summary>Stops a pending load: loads here end at once, so none is pending.</summary>
        public static void Kill(string inURL)
        {
        }
    }
}
