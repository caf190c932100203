// Stand-in for UnityEngine.AudioSource: plays its clip's samples; each frame the engine hands the next block of them to
// the OnAudioFilterRead of the scripts on its object, then hands a silent block to the listener's scripts (no sound is output).
using UnityEngine.Host;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        internal const int BlockSize = 1024;
        private int mPosition;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            mPosition = 0;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal void Tick()
        {
            if (!isPlaying || !isActiveAndEnabled)
            {
                return;
            }
            float[] block = new float[BlockSize * clip.channels];
            for (int i = 0; i < block.Length; i++)
            {
                if (mPosition >= clip.mSamples.Length)
                {
                    if (!loop || clip.mSamples.Length == 0)
                    {
                        isPlaying = false;
                        break;
                    }
                    mPosition = 0;
                }
                block[i] = mute ? 0f : clip.mSamples[mPosition++] * volume;
            }
            Messenger.Send(new[] { gameObject }, "OnAudioFilterRead", new object[] { block, clip.channels }, SendMessageOptions.DontRequireReceiver);
        }
    }
}
