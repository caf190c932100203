// Stand-in for UnityEngine.AnimationState: one clip's playback state inside an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            wrapMode = clip.wrapMode;
        }

        public string name { get; }
        public AnimationClip clip { get; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }

        public float length
        {
            get { return clip.length; }
        }

        public float normalizedTime
        {
            get { return clip.length > 0f ? time / clip.length : 0f; }
            set { time = value * clip.length; }
        }
    }
}
