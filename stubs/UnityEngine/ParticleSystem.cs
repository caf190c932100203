// Stand-in for UnityEngine.ParticleSystem: state only, nothing is emitted or drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float time { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
        }
    }
}
