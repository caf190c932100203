// Stand-in for UnityEngine.SkinnedMeshRenderer: a Renderer; nothing is drawn.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
