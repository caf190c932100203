// Stand-in for UnityEngine.UI.Image: keeps its colour and fill.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }
}
