// Stand-in for UnityEngine.UI.Graphic: a uGUI element with a colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
}
