// Stand-in for UnityEngine.Input: keys, mouse and touches that the host feeds (UnityEngine.Host.Engine and HostInput).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> sUp = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();
        private static readonly HashSet<string> sButtonsDown = new HashSet<string>();
        private static readonly List<Touch> sTouches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return sTouches.Count; }
        }

        public static Touch[] touches
        {
            get { return sTouches.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return sTouches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return sDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return sHeld.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return sUp.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            // An axis name never set gives 0 here, and GetButtonDown gives false for a button
            // never pressed. Unity throws for a name that is not set up in its input settings.
            return sAxes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return sButtonsDown.Contains(buttonName);
        }

        /// <summary>Zeroes the axes and forgets the keys held, as Unity does for one frame.</summary>
        public static void ResetInputAxes()
        {
            sAxes.Clear();
            // Held keys stay forgotten until the host sets them again, not for one frame as in
            // Unity. sUp is kept, so GetKeyUp can still be true.
            sHeld.Clear();
            sDown.Clear();
            sButtonsDown.Clear();
        }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                sHeld.Add(key);
                sDown.Add(key);
            }
            else
            {
                sHeld.Remove(key);
                sUp.Add(key);
            }
        }

        internal static void SetAxis(string axisName, float value)
        {
            sAxes[axisName] = value;
        }

        internal static void PressButton(string buttonName)
        {
            sButtonsDown.Add(buttonName);
        }

        internal static void SetTouches(IEnumerable<Touch> touches)
        {
            sTouches.Clear();
            sTouches.AddRange(touches);
        }

        internal static void EndFrame()
        {
            sDown.Clear();
            sUp.Clear();
            sButtonsDown.Clear();
        }

        internal static void Clear()
        {
            ResetInputAxes();
            sUp.Clear();
            sTouches.Clear();
        }
    }
}
