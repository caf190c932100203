// Stand-in for UnityEngine.Collider: an axis-aligned volume; the physics step reports overlaps as collisions or triggers.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds { center = transform.position, extents = Vector3.zero }; }
        }
    }
}
