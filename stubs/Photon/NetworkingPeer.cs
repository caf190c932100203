// Stand-in for PUN classic's NetworkingPeer: the connection's statistics. In process nothing is resent and the
// round trip takes no time.
public class NetworkingPeer
{
    public int ResentReliableCommands { get; internal set; }
    public int RoundTripTime { get; internal set; }
}
