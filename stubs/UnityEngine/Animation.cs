// Stand-in for UnityEngine.Animation (legacy): plays named blank clips over simulated time, sends each clip's
// events to the object as it passes them, and stops a clip at its end unless it loops.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> mStates = new List<AnimationState>();

        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get { return mStates.FirstOrDefault(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return mStates.Any(s => s.enabled); }
        }

        public IEnumerator GetEnumerator()
        {
            return mStates.ToArray().GetEnumerator();
        }

        public void AddClip(AnimationClip newClip, string newName)
        {
            mStates.RemoveAll(s => s.name == newName);
            mStates.Add(new AnimationState(newName, newClip));
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.enabled;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            foreach (AnimationState other in mStates)
            {
                if (other != state)
                {
                    other.enabled = false;
                }
            }
            if (!state.enabled)
            {
                state.enabled = true;
                state.time = state.speed < 0f ? state.length : 0f;
            }
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in mStates)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }

        internal void Tick(float dt)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            foreach (AnimationState state in mStates.ToArray())
            {
                if (!state.enabled)
                {
                    continue;
                }
                float from = state.time;
                float to = from + dt * state.speed;
                WrapMode mode = state.wrapMode == WrapMode.Default ? wrapMode : state.wrapMode;
                bool loops = mode == WrapMode.Loop || mode == WrapMode.PingPong;
                bool ended = !loops && (state.speed >= 0f ? to >= state.length : to <= 0f);
                float lo = Mathf.Min(from, to);
                float hi = Mathf.Max(from, to);
                state.time = ended && mode != WrapMode.ClampForever ? Mathf.Clamp(to, 0f, state.length) : loops && state.length > 0f ? to % state.length : to;
                foreach (AnimationEvent evt in state.clip.events)
                {
                    bool startsAtZero = from == 0f && state.speed > 0f && evt.time == 0f;
                    if (evt.time > lo && evt.time <= hi || startsAtZero)
                    {
                        // Always passes the event's string parameter, and a missing receiver is
                        // silently skipped; Unity instead picks the float, int, string, object or
                        // whole AnimationEvent argument to match the receiving method, and logs an
                        // error when no receiver exists.
                        gameObject.SendMessage(evt.functionName, evt.stringParameter, SendMessageOptions.DontRequireReceiver);
                    }
                }
                if (ended && mode != WrapMode.ClampForever)
                {
                    state.enabled = false;
                }
            }
        }
    }
}
