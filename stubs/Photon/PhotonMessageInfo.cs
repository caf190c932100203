// Stand-in for PUN classic's PhotonMessageInfo: who sent an RPC or an instantiation, on which view.
public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
    public PhotonView photonView;

    public PhotonMessageInfo(PhotonPlayer player, PhotonView view)
    {
        sender = player;
        photonView = view;
    }
}
