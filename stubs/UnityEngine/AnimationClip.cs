// Stand-in for UnityEngine.AnimationClip: blank art with a length and the events the art would carry.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> mEvents = new List<AnimationEvent>();

        public float length = 1f;
        public WrapMode wrapMode;
        public bool legacy = true;

        public AnimationEvent[] events
        {
            get { return mEvents.ToArray(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            mEvents.Add(evt);
        }
    }
}
