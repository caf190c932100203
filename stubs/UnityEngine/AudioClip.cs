// Stand-in for UnityEngine.AudioClip: blank sound with a length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
