// Stand-in for UnityEngine.SphereCollider: tested by its bounding box.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get { return new Bounds { center = transform.TransformPoint(center), extents = transform.lossyScale * radius }; }
        }
    }
}
