// Stand-in for UnityEngine.Collision: what OnCollisionEnter receives about the other body.
namespace UnityEngine
{
    /// <summary>
    /// Holds only collider and relative velocity; Unity's also reports contacts.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider other, Vector3 relativeVelocity)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider collider { get; }

        public Vector3 relativeVelocity { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return collider.attachedRigidbody; }
        }
    }
}
