// Stand-in for UnityEngine.MeshFilter: holds the mesh of a renderer.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
    }
}
