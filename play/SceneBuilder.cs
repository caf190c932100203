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
        /// Awake and OnEnable run once the object is wired, as when a scene loads; setup, when given, sets fields first.
        /// </summary>
        public static T Create<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
        {
            T component = null;
            Engine.BuildHeld(() =>
            {
                GameObject go = new GameObject(name);
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
                component = go.AddComponent<T>();
                setup?.Invoke(component);
                Wire(component);
                return go;
            });
            return component;
        }

        /// <summary>Fills the unset Component and GameObject fields of a component with blank children (wired in turn,
        /// unless of a type already being wired above them), and unset strings with empty ones (as the engine loads them).</summary>
        public static void Wire(Component component)
        {
            Wire(component, new System.Collections.Generic.List<Type>());
        }

        private static void Wire(Component component, System.Collections.Generic.List<Type> chain)
        {
            chain.Add(component.GetType());
            for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(field) || field.GetValue(component) is UnityEngine.Object existing && existing)
                    {
                        continue;
                    }
                    if (field.FieldType == typeof(string))
                    {
                        field.SetValue(component, field.GetValue(component) ?? string.Empty);
                    }
                    else if (field.FieldType == typeof(GameObject))
                    {
                        field.SetValue(component, Child(component, field.Name).gameObject);
                    }
                    else if (field.FieldType == typeof(Transform))
                    {
                        field.SetValue(component, Child(component, field.Name));
                    }
                    else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    {
                        Component part = Child(component, field.Name).gameObject.AddComponent(field.FieldType);
                        field.SetValue(component, part);
                        if (!chain.Contains(part.GetType()))
                        {
                            Wire(part, chain);
                        }
                    }
                }
            }
            chain.RemoveAt(chain.Count - 1);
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
            BuildUi();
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

        /// <summary>
        /// The interface: the UI root (with the display's measures), its camera (which turns touches into widget
        /// events), the fall-through input object and the shared panels. The in-game transition's clips carry the
        /// events its code waits for.
        /// </summary>
        public static void BuildUi()
        {
            Transform root = Create<UIRoot>("UIRoot", null, r => r.gameObject.AddComponent<UIDisplay>().root = r).transform;
            Camera camera = Create<UICamera>("Camera", root).GetComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 1f;
            Create<UserInput>("UserInput", root);
            Create<PopupPanel>("PopupPanel", root);
            Create<TutorialPanel>("TutorialPanel", root);
            Create<AchievementPanel>("AchievementPanel", root);
            Create<EffectsPanel>("EffectsPanel", root);
            Create<UiTransitionPanel>("TransitionPanel", root);
            Create<DVTransitionPanel>("InGameTransitionPanel", root, panel =>
            {
                panel._InOutAnimTrigger = panel.gameObject.AddComponent<Anim3D>();
                panel._InOutAnimTrigger._Anims.Add(Clip(panel._InAnimName, 0.5f, "OnPanelAnimationInComplete"));
                panel._InOutAnimTrigger._Anims.Add(Clip(panel._OutAnimName, 0.5f, "OnTopContainerAnimOut"));
            });
            Create<VideoAdRewardPopup>("VideoRewardPopup", root);
            Create<EulaPanel>("EulaPanel", root);
            ReadConsole logs = Create<ReadConsole>("ReadConsole", root, panel =>
            {
                panel._ReadMenu = Create<ReadConsoleMenu>("ReadMenu", panel.transform, menu =>
                {
                    menu._TemplateWidget = Create<ReadLogItem>("LogItem", menu.transform).gameObject;
                    menu._TemplateWidget.SetActive(false);
                    UIEventListener.Get(menu._TemplateWidget).onClick = row => row.GetComponent<ReadLogItem>().ShowStack();
                });
                panel._Grid = panel._ReadMenu._Grid;
            });
            logs._LogWindow.gameObject.SetActive(false);
            Button(logs.transform, "ExceptionsTab", logs.LoadExceptions);
            Button(logs.transform, "WarningsTab", logs.LoadWarnings);
            Button(logs.transform, "GeneralTab", logs.LoadGenral);
            Button(logs._LogWindow.transform, "CloseButton", logs.HandleCloseLogWindow);
            Button(logs._LogWindow.transform, "CopyButton", logs.CopyStack);
            Button(root, "LogsButton", () => logs.Show());
            logs.Init();
            Create<UiDebugInfo>("DebugInfo");

            // A button child whose click calls the handler, as the inspector binds a button to a method.
            void Button(Transform parent, string name, Action onClick)
            {
                GameObject button = new GameObject(name);
                button.transform.SetParent(parent, false);
                UIEventListener.Get(button).onClick = go => onClick();
            }
        }

        /// <summary>A blank clip of the given length whose end sends the given event (null: none), as the art's.</summary>
        public static AnimBase Clip(string name, float length, string endEvent)
        {
            AnimationClip clip = new AnimationClip { name = name, length = length };
            if (endEvent != null)
            {
                clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
            }
            return new AnimBase { _Name = name, _Clip = clip };
        }
    }
}
