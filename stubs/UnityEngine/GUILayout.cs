// Stand-in for UnityEngine.GUILayout: laid-out IMGUI controls. Each is recorded in the host's pass (UnityEngine.Host.Gui);
// a button or toolbar tab answers a press the host gave for this pass, unless GUI.enabled is off.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static bool Button(string text)
        {
            Host.Gui.Record("button \"" + text + "\"" + (GUI.enabled ? "" : " (disabled)"));
            return GUI.enabled && Host.Gui.Take(text);
        }

        public static int Toolbar(int selected, string[] texts)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (GUI.enabled && Host.Gui.Take(texts[i]))
                {
                    selected = i;
                }
            }
            string line = "toolbar";
            for (int i = 0; i < texts.Length; i++)
            {
                line += i == selected ? " [" + texts[i] + "]" : " " + texts[i];
            }
            Host.Gui.Record(line);
            return selected;
        }

        public static string TextArea(string text)
        {
            Host.Gui.Record("text area:\n" + text);
            return text;
        }
    }
}
