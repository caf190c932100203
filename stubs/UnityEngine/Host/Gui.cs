// Host control of the engine stand-in's IMGUI (not Unity API): each frame's OnGUI pass is recorded, and a button or
// toolbar tab is pressed by its text on the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine.Host
{
    public static class Gui
    {
        private static List<string> sDrawing = new List<string>();
        private static string sPress;

        /// <summary>What the last OnGUI pass drew, one entry per control.</summary>
        public static IReadOnlyList<string> Drawn { get; private set; } = new List<string>();

        /// <summary>The press the last pass found no enabled control for (null when taken or none).</summary>
        public static string Missed { get; private set; }

        /// <summary>Presses the button or toolbar tab with this text on the next pass.</summary>
        public static void Press(string text)
        {
            sPress = text;
        }

        /// <summary>Runs the frame's OnGUI pass; a pass that carries a press is followed by a repaint, as in Unity.</summary>
        internal static void Pass(Action onGui)
        {
            bool input = sPress != null;
            Repaint(onGui);
            Missed = sPress;
            sPress = null;
            if (input)
            {
                Repaint(onGui);
            }
        }

        private static void Repaint(Action onGui)
        {
            sDrawing = new List<string>();
            GUI.matrix = Matrix4x4.identity;
            GUI.enabled = true;
            onGui();
            Drawn = sDrawing;
        }

        internal static void Record(string control)
        {
            sDrawing.Add(control);
        }

        internal static bool Take(string text)
        {
            if (sPress != text)
            {
                return false;
            }
            sPress = null;
            return true;
        }
    }
}
