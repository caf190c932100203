// Stand-in for UnityEngine.TrailRenderer: a Renderer that keeps its trail length; nothing is drawn.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time = 5f;

        public void Clear()
        {
        }
    }
}
