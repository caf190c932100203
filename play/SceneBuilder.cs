// The start's part of the engine: builds in code the objects the startup scene holds (scenes are not written as asset files).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Host;

namespace Play
{
    public static class SceneBuilder
    {
        /// <summary>
        /// Creates a GameObject with a component of type T and fills each unset serialized field of a Component or
        /// GameObject type with a blank child object of that type: the scene's wiring, with blank art.
        /// Awake and OnEnable run once the object is wired, as when a scene loads. The other component types given
        /// are on the object first, as the scene would have them.
        /// </summary>
        public static T Create<T>(string name, Transform parent = null, params Type[] others) where T : Component
        {
            T component = null;
            Engine.BuildHeld(() =>
            {
                GameObject go = new GameObject(name);
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
                foreach (Type other in others)
                {
                    go.AddComponent(other);
                }
                component = go.AddComponent<T>();
                Wire(component);
                return go;
            });
            return component;
        }

        /// <summary>Fills the unset Component and GameObject fields of a component with blank children.</summary>
        public static void Wire(Component component)
        {
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(field) || field.GetValue(component) is UnityEngine.Object existing && existing)
                    {
                        continue;
                    }
                    if (field.FieldType == typeof(GameObject))
                    {
                        field.SetValue(component, Child(component, field.Name).gameObject);
                    }
                    else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    {
                        field.SetValue(component, field.FieldType == typeof(Transform) ? Child(component, field.Name) : Child(component, field.Name).gameObject.AddComponent(field.FieldType));
                    }
                }
            }
        }

        private static Transform Child(Component owner, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            return child.transform;
        }

        /// <summary>The startup scene: the managers that run from the first frame.</summary>
        public static void BuildStartup()
        {
            Create<TimeController>("TimeController");
            BuildServices();
        }

        /// <summary>The game's services, saved data and debug console with its commands.</summary>
        public static void BuildServices()
        {
            SelneRa.GameDataConfig.Init();
            Create<LogConsole>("LogConsole");
            Create<SelneRa.ConnectivityMonitor>("ConnectivityMonitor");
            Create<ZalretecHelpers.UtBehaviour>("UtBehaviour");
            Create<Data>("Data");
            Create<SelneRa.MemoryManager>("MemoryManager");
            Create<SelneRa.SoccerHeroes.ItemsHistory.CGItemsHistoryManager>("ItemsHistoryManager");
            Transform console = new GameObject("Console").transform;
            Create<QualityConsole>("QualityConsole", console);
            Create<StoreConsole>("StoreConsole", console);
            Create<TutorialConsole>("TutorialConsole", console);
            Create<UiCurrencyConsole>("CurrencyConsole", console);
        }
    }
}
