// Stand-in for UnityEngine.Physics: each fixed step moves the bodies, then tests collider bounds for overlap and sends
// OnCollisionEnter/OnTriggerEnter (and Exit) to both sides when a pair starts or stops touching.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Physics
    {
        private static readonly HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Engine.AllObjects(typeof(Rigidbody), false).Cast<Rigidbody>().ToArray())
            {
                body.Step(dt);
            }
            Collider[] colliders = Engine.AllObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.enabled).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    // Pairs are tested by axis-aligned bounds, need a Rigidbody, even a kinematic
                    // one, on one side, and are never pushed apart; Unity tests the real shapes,
                    // separates the bodies and sends no OnCollision messages unless one side is a
                    // non-kinematic body.
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null || !Overlap(a.bounds, b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!sTouching.Contains((a, b)))
                    {
                        Report(a, b, "Enter");
                    }
                }
            }
            foreach ((Collider a, Collider b) in sTouching.ToArray())
            {
                if (!now.Contains((a, b)) && a && b)
                {
                    Report(a, b, "Exit");
                }
            }
            sTouching.Clear();
            sTouching.UnionWith(now);
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center;
            Vector3 e = a.extents + b.extents;
            return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y && Mathf.Abs(d.z) <= e.z;
        }

        private static void Report(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
                return;
            }
            Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
            Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
            a.gameObject.SendMessage("OnCollision" + phase, new Collision(b, vb - va), SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage("OnCollision" + phase, new Collision(a, va - vb), SendMessageOptions.DontRequireReceiver);
        }
    }
}
