// Stand-in for UnityEngine.Rigidbody: a body the physics step moves by its velocity (gravity and drag applied).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        private Vector3 mForce;
        private bool mSleeping;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            mSleeping = false;
            switch (mode)
            {
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
                case ForceMode.Acceleration:
                    mForce += force * mass;
                    break;
                default:
                    mForce += force;
                    break;
            }
        }

        /// <summary>Stops the body until a force wakes it.</summary>
        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
            mSleeping = true;
        }

        public bool IsSleeping()
        {
            return mSleeping;
        }

        public void MovePosition(Vector3 target)
        {
            transform.position = target;
        }

        internal void Step(float dt)
        {
            // angularVelocity is never applied, and a slept body wakes only through AddForce;
            // Unity also turns bodies by angularVelocity and wakes them on contact.
            if (isKinematic || mSleeping)
            {
                mForce = Vector3.zero;
                return;
            }
            velocity += (mForce / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            velocity = velocity * Mathf.Clamp01(1f - drag * dt);
            mForce = Vector3.zero;
            transform.position += velocity * dt;
        }
    }
}
