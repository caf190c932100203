// Stand-in for UnityEngine.AudioListener: where the mix ends; its object's scripts get the mixed block in OnAudioFilterRead.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
