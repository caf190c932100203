// Stand-in for UnityEngine.AnimationEvent: a message sent to the animated object when a clip passes its time.
namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public string stringParameter;
    }
}
