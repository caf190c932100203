// Stand-in for UnityEngine.CapsuleCollider: an upright capsule, tested by its bounding box.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                // Unlike Unity, these bounds ignore the object's rotation.
                return new Bounds { center = transform.TransformPoint(center), extents = new Vector3(radius * scale.x, height * 0.5f * scale.y, radius * scale.z) };
            }
        }
    }
}
