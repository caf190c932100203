namespace SelneRa.SoccerHeroes.Announcers
{
    /// <summary>Drives the playback of one audio track (announcer or music) on its AudioSource, as an IAudioInstructionSet directs.</summary>
    public class AudioTrackController
    {
    }
}
