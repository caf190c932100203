// Host control of the engine stand-in (not Unity API): keeps the scene's objects, runs the frame loop (Start, the
// answers stand-ins posted, FixedUpdate with physics, Update, invokes, coroutines, LateUpdate, the OnGUI pass,
// end-of-frame destroys) and advances time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Host
{
    public static class Engine
    {
        private class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        private static readonly List<GameObject> sGameObjects = new List<GameObject>();
        private static readonly List<Component> sComponents = new List<Component>();
        private static readonly List<MonoBehaviour> sNeedStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> sInvokes = new List<PendingInvoke>();
        private static readonly System.Collections.Concurrent.ConcurrentQueue<Action> sPosted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
        private static readonly List<(Object obj, float at)> sDestroyQueue = new List<(Object, float)>();
        private static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        internal static int sSuspendLifecycle;

        /// <summary>The system clipboard: what the game last copied (TextEditor.Copy).</summary>
        public static string Clipboard { get; internal set; }

        /// <summary>Destroys everything and sets time back to zero (tests start each case from a blank scene).</summary>
        public static void Reset()
        {
            foreach (GameObject go in sGameObjects.ToArray())
            {
                if (!go.mDestroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            sGameObjects.Clear();
            sComponents.Clear();
            sNeedStart.Clear();
            sCoroutines.Clear();
            sInvokes.Clear();
            sDestroyQueue.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
            Time.realtimeSinceStartup = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            SetScreen(1280, 720);
        }

        /// <summary>Runs frames at the given rate until the given simulated seconds have passed.</summary>
        public static void Run(float seconds, float fps = 30f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * fps));
            for (int i = 0; i < frames; i++)
            {
                Frame(1f / fps);
            }
        }

        /// <summary>Runs one frame of dt unscaled seconds.</summary>
        public static void Frame(float dt = 1f / 30f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            // realtimeSinceStartup follows the simulated frames here, not the wall clock as in
            // Unity, so Frame(1f) adds exactly one second however long the frame takes to run.
            Time.realtimeSinceStartup += dt;
            // deltaTime has no Time.maximumDeltaTime cap here: Frame(1f) at timeScale 1 gives a
            // deltaTime of 1, where Unity would clamp it.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in sNeedStart.ToArray())
            {
                if (mb.mDestroyed)
                {
                    sNeedStart.Remove(mb);
                }
                else if (mb.isActiveAndEnabled && mb.mAwoken)
                {
                    sNeedStart.Remove(mb);
                    Messenger.Call(mb, "Start");
                }
            }

            while (sPosted.TryDequeue(out Action posted))
            {
                try
                {
                    posted();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            // Nothing caps this loop. With a fixed step of 0.02, Frame(1f) runs FixedUpdate and
            // the physics step about 50 times in one frame.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }

            CallAll("Update");
            RunInvokes();
            StepCoroutines(false);
            foreach (Object animated in AllObjects(typeof(Behaviour), false).Where(b => b is Animation || b is Animator).ToArray())
            {
                (animated as Animation)?.Tick(Time.deltaTime);
                (animated as Animator)?.Tick(Time.deltaTime);
            }
            CallAll("LateUpdate");
            Gui.Pass(() => CallAll("OnGUI"));
            foreach (Object source in AllObjects(typeof(AudioSource), false).ToArray())
            {
                ((AudioSource)source).Tick();
            }
            foreach (Object listener in AllObjects(typeof(AudioListener), false).ToArray())
            {
                // OnAudioFilterRead runs here on the frame loop, once per frame and only for
                // scripts on an AudioListener's object. It gets a zeroed buffer of 2 *
                // AudioSource.BlockSize floats and 2 channels. Unity calls it on the audio thread
                // with the mixed samples, and also for filters on audio sources.
                Messenger.Send(new[] { ((AudioListener)listener).gameObject }, "OnAudioFilterRead", new object[] { new float[AudioSource.BlockSize * 2], 2 }, SendMessageOptions.DontRequireReceiver);
            }
            StepCoroutines(true);
            Input.EndFrame();

            foreach (var entry in sDestroyQueue.ToArray())
            {
                if (entry.at <= Time.time)
                {
                    sDestroyQueue.Remove(entry);
                    DestroyNow(entry.obj);
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (Component c in sComponents.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.mDestroyed && mb.isActiveAndEnabled && !sNeedStart.Contains(mb) && Messenger.Find(mb.GetType(), message, 0) != null)
                {
                    Messenger.Call(mb, message);
                }
            }
        }

        /// <summary>
        /// Registers a prefab that Resources.Load (and the game's loaders) find under the given path. Like an asset,
        /// it leaves the scene: it is not updated or found, only copied by Instantiate.
        /// </summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            // A prefab built active has already had Awake and OnEnable run on its scripts before
            // it is registered here, and it keeps whatever state those calls left. That never
            // happens to a Unity prefab asset.
            sPrefabs[path] = prefab;
            foreach (GameObject go in prefab.SelfAndDescendants(true))
            {
                sGameObjects.Remove(go);
                foreach (Component c in go.mComponents)
                {
                    sComponents.Remove(c);
                    sNeedStart.Remove(c as MonoBehaviour);
                }
            }
        }

        internal static GameObject Prefab(string path)
        {
            return sPrefabs.TryGetValue(path, out GameObject prefab) && prefab != null ? prefab : null;
        }

        /// <summary>Builds objects with Awake and OnEnable held back until the whole tree and its wiring stand, as a scene loads.</summary>
        public static GameObject BuildHeld(Func<GameObject> build)
        {
            sSuspendLifecycle++;
            GameObject root;
            try
            {
                root = build();
            }
            finally
            {
                sSuspendLifecycle--;
            }
            AwakeTree(root);
            return root;
        }

        /// <summary>Sets the folder that Application.persistentDataPath (and so PlayerPrefs) uses.</summary>
        public static void SetDataPath(string path)
        {
            Application.persistentDataPath = path;
        }

        /// <summary>Sets the screen size in pixels and its dots per inch.</summary>
        public static void SetScreen(int width, int height, float dpi = 320f)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }

        /// <summary>Holds a key down for the next frame (GetKeyDown is true during it) and lets it go after.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.SetKey(key, true);
            Frame();
            Input.SetKey(key, false);
        }

        /// <summary>Sets an input axis or presses a named button for the next frame.</summary>
        public static void SetAxis(string axis, float value)
        {
            Input.SetAxis(axis, value);
        }

        public static void PressButton(string button)
        {
            Input.PressButton(button);
        }

        /// <summary>Puts the mouse (and a single touch) at a screen point, pressed or not.</summary>
        public static void Pointer(Vector2 position, TouchPhase phase)
        {
            Input.mousePosition = position;
            bool down = phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
            if (phase == TouchPhase.Began || !down)
            {
                Input.SetKey(KeyCode.Mouse0, down);
            }
            Input.SetTouches(down ? new[] { new Touch { position = position, phase = phase } } : new Touch[0]);
        }

        /// <summary>Ends the run as quitting the application does: OnApplicationQuit is sent and PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            foreach (Component c in sComponents.ToArray())
            {
                if (c is MonoBehaviour && !c.mDestroyed)
                {
                    Messenger.Call(c, "OnApplicationQuit");
                }
            }
            // Nothing is disabled or destroyed here, so OnDisable and OnDestroy do not follow
            // OnApplicationQuit as they do when Unity quits.
            PlayerPrefs.Save();
        }

        /// <summary>Queues work from another thread (a finished web request) to run on the loop at the next frame.</summary>
        internal static void Post(Action action)
        {
            sPosted.Enqueue(action);
        }

        internal static void Register(GameObject go)
        {
            sGameObjects.Add(go);
        }

        public static IEnumerable<GameObject> GameObjects()
        {
            return sGameObjects.Where(go => !go.mDestroyed).ToArray();
        }

        public static IEnumerable<GameObject> Roots()
        {
            return GameObjects().Where(go => go.transform.parent == null);
        }

        internal static IEnumerable<Object> AllObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.GetComponents(type))
                {
                    if (includeInactive || !(c is Behaviour b) || b.enabled)
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void ComponentAdded(Component component)
        {
            sComponents.Add(component);
            if (component is MonoBehaviour mb)
            {
                sNeedStart.Add(mb);
            }
            if (sSuspendLifecycle == 0 && component.gameObject.activeInHierarchy)
            {
                Wake(component);
            }
        }

        private static void Wake(Component component)
        {
            if (!component.mAwoken)
            {
                component.mAwoken = true;
                Messenger.Call(component, "Awake");
            }
            if (component is Behaviour b && b.enabled && !component.mDestroyed && component.gameObject.activeInHierarchy)
            {
                Messenger.Call(component, "OnEnable");
            }
        }

        /// <summary>Runs Awake and OnEnable on a tree built with the lifecycle held back (Instantiate, scene building).</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (root.activeInHierarchy)
            {
                ActiveChanged(root, true);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.mComponents.ToArray())
            {
                if (c.mDestroyed)
                {
                    continue;
                }
                if (nowActive)
                {
                    Wake(c);
                }
                else if (c.mAwoken && c is Behaviour b && b.enabled)
                {
                    Messenger.Call(c, "OnDisable");
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, x => true);
                    }
                }
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                if (child.gameObject.mActiveSelf)
                {
                    ActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            sDestroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform child in go.transform.mChildren.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.mComponents.ToArray())
                {
                    DestroyComponent(c, active);
                }
                go.mDestroyed = true;
                if (go.transform.parent != null)
                {
                    go.transform.parent.mChildren.Remove(go.transform);
                }
                sGameObjects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.mComponents.Remove(c);
            }
            else
            {
                obj.mDestroyed = true;
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.mDestroyed)
            {
                return;
            }
            if (c.mAwoken)
            {
                if (active && c is Behaviour b && b.enabled)
                {
                    Messenger.Call(c, "OnDisable");
                }
                Messenger.Call(c, "OnDestroy");
            }
            c.mDestroyed = true;
            sComponents.Remove(c);
            if (c is MonoBehaviour mb)
            {
                sNeedStart.Remove(mb);
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            sCoroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.mOwner == (object)owner && which(c))
                {
                    c.mDone = true;
                    sCoroutines.Remove(c);
                }
            }
        }

        private static void Advance(Coroutine c)
        {
            while (c.mStack.Count > 0)
            {
                IEnumerator top = c.mStack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    c.mStack.Clear();
                    break;
                }
                if (c.mDone)
                {
                    return;
                }
                if (!moved)
                {
                    c.mStack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    c.mStack.Push(nested);
                    continue;
                }
                c.mWaitingOn = current;
                c.mYieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    c.mResumeAt = Time.time + wait.mSeconds;
                }
                return;
            }
            c.mDone = true;
            sCoroutines.Remove(c);
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.mWaitingOn;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            switch (w)
            {
                case WaitForSeconds _:
                    return Time.time >= c.mResumeAt;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine other:
                    return other.mDone;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return Time.frameCount > c.mYieldFrame;
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (!c.mDone && Ready(c, endOfFrame))
                {
                    Advance(c);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            sInvokes.Add(new PendingInvoke { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            sInvokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return sInvokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke invoke in sInvokes.ToArray())
            {
                if (invoke.at <= Time.time && sInvokes.Contains(invoke))
                {
                    if (invoke.repeat > 0f)
                    {
                        invoke.at += invoke.repeat;
                    }
                    else
                    {
                        sInvokes.Remove(invoke);
                    }
                    if (!invoke.owner.mDestroyed)
                    {
                        Messenger.Call(invoke.owner, invoke.method);
                    }
                }
            }
        }
    }
}
