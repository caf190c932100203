// Stand-in for UnityEngine.AudioClip: sound data as samples (blank unless set with SetData).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] mSamples = new float[0];

        public int channels { get; private set; } = 1;

        public int frequency { get; private set; } = 44100;

        public float length
        {
            get { return (float)mSamples.Length / channels / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The stream argument is ignored; samples are always held in memory.
            return new AudioClip { name = name, mSamples = new float[lengthSamples * channels], channels = channels, frequency = frequency };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            System.Array.Copy(data, 0, mSamples, offsetSamples * channels, System.Math.Min(data.Length, mSamples.Length - offsetSamples * channels));
            return true;
        }
    }
}
