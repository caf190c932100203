// Stand-in for PUN classic's PhotonMessageInfo: who sent an RPC or an instantiation, on which view, when.
public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
    public PhotonView photonView;
    public double timestamp;

    public PhotonMessageInfo(PhotonPlayer player, PhotonView view)
    {
        sender = player;
        photonView = view;
        timestamp = PhotonNetwork.time;
    }
}
