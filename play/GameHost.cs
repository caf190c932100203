// The start's loop: reads host lines (click, swipe, key, wait, screen, quit) and runs one frame after each line;
// any other line is typed into the game's debug console.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Host;

namespace Play
{
    public class GameHost
    {
        public const float FrameRate = 30f;

        private readonly TextWriter mOutput;

        public GameHost(TextWriter output)
        {
            mOutput = output;
        }

        /// <summary>Runs one line; returns false when the line ends the program.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                Engine.Frame(1f / FrameRate);
                return true;
            }
            switch (words[0])
            {
                case "quit":
                    Engine.Quit();
                    return false;
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameRate);
                    break;
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    return true;
                case "screen":
                    mOutput.Write(Describe());
                    break;
                default:
                    SelneRa.UiConsole.Execute(line);
                    break;
            }
            Engine.Frame(1f / FrameRate);
            return true;
        }

        /// <summary>Each active object of the scene, indented under its parent, with what it shows.</summary>
        public static string Describe()
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject root in Engine.Roots().Where(r => r.activeInHierarchy))
            {
                Describe(root.transform, 0, text);
            }
            return text.ToString();
        }

        private static void Describe(Transform t, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(t.name);
            foreach (UnityEngine.UI.Text label in t.GetComponents<UnityEngine.UI.Text>())
            {
                text.Append(" text=\"").Append(label.text).Append('"');
            }
            text.AppendLine();
            foreach (Transform child in t)
            {
                if (child.gameObject.activeSelf)
                {
                    Describe(child, depth + 1, text);
                }
            }
        }
    }
}
