// Stand-in for UnityEngine.Resources: loads from src/Resources/ (copied beside the program): text files as
// TextAsset, <path>.json as a ScriptableObject, GameObjects from the prefabs the host registered; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] sTextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };

        public static string RootFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null && type.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(RootFolder, path + ".json");
                if (!File.Exists(file))
                {
                    return null;
                }
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
                asset.name = Path.GetFileName(path);
                return asset;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in sTextExtensions)
                {
                    string file = Path.Combine(RootFolder, path + extension);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                    }
                }
            }
            // Textures, audio clips and materials come back as blank placeholders whether or not
            // the path exists, while Unity returns null for a path with no asset.
            if (typeof(Texture).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type) || typeof(Material).IsAssignableFrom(type))
            {
                return Placeholder(type, Path.GetFileName(path));
            }
            return null;
        }

        /// <summary>A blank asset of the given engine type and name, standing in for art.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            Object asset = type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Object) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.AllObjects(typeof(T), true).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            Object[] found = Engine.AllObjects(type, true).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Finishes at once and frees nothing; Unity unloads unused assets asynchronously.
            AsyncOperation operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }

    }
}
