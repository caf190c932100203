// Stand-in for PUN classic's PhotonStream: the stream IPunObservable writes and reads (named only by that interface).
public class PhotonStream
{
}
