// Stand-in for UnityEngine.AnimationCurve (engine math), written for this project's scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> m_Curve = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // A copy of the keys, sorted by time; setting replaces them all.
        public Keyframe[] keys
        {
            get
            {
                return m_Curve.ToArray();
            }
            set
            {
                // OrderBy is stable, so keys at the same time keep their order.
                m_Curve = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToList();
            }
        }

        public int length { get { return m_Curve.Count; } }

        // Inserts the key in time order and returns its index, or -1 when a key already sits at that time.
        public int AddKey(Keyframe key)
        {
            int index = 0;
            while (index < m_Curve.Count && m_Curve[index].time < key.time)
            {
                index++;
            }
            if (index < m_Curve.Count && m_Curve[index].time == key.time)
            {
                return -1;
            }
            m_Curve.Insert(index, key);
            return index;
        }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        // Hermite interpolation between the keys around time, using the first key's out tangent and
        // the second key's in tangent; before the first key and after the last the curve holds
        // their values. An infinite tangent makes a step. No keys give 0.
        public float Evaluate(float time)
        {
            int count = m_Curve.Count;
            if (count == 0)
            {
                return 0f;
            }
            if (time <= m_Curve[0].time)
            {
                return m_Curve[0].value;
            }
            if (time >= m_Curve[count - 1].time)
            {
                return m_Curve[count - 1].value;
            }
            int next = 1;
            while (m_Curve[next].time <= time)
            {
                next++;
            }
            Keyframe k0 = m_Curve[next - 1];
            Keyframe k1 = m_Curve[next];
            float dt = k1.time - k0.time;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }
}
