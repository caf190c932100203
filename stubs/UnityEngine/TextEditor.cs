// Stand-in for UnityEngine.TextEditor: holds a text and its selection; Copy puts the selection on the system
// clipboard, which here is Engine.Clipboard (the host reads it).
namespace UnityEngine
{
    public class TextEditor
    {
        public string text = "";

        private string mSelection = "";

        public void SelectAll()
        {
            mSelection = text;
        }

        public void Copy()
        {
            Host.Engine.Clipboard = mSelection;
        }
    }
}
