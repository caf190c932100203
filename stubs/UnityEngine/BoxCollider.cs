// Stand-in for UnityEngine.BoxCollider: a box of a size around a centre.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return new Bounds { center = transform.TransformPoint(center), extents = Vector3.Scale(size, transform.lossyScale) * 0.5f }; }
        }
    }
}
