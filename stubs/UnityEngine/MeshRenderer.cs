// Stand-in for UnityEngine.MeshRenderer: a Renderer; nothing is drawn.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
