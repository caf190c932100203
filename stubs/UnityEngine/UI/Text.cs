// Stand-in for UnityEngine.UI.Text: keeps its text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
