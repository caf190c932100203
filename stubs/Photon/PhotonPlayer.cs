// Stand-in for PUN classic's PhotonPlayer: an actor of the current room (the local one or another client's).
public class PhotonPlayer
{
    public readonly bool IsLocal;
    public string NickName;
    public string UserId;
    public ExitGames.Client.Photon.Hashtable CustomProperties = new ExitGames.Client.Photon.Hashtable();

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        IsLocal = isLocal;
        ID = actorID;
        NickName = name;
        UserId = name;
    }

    public int ID { get; internal set; }

    /// <summary>Left the room but may come back until the room's player time to live runs out.</summary>
    public bool IsInactive { get; internal set; }

    public bool IsMasterClient
    {
        get { return PhotonNetwork.room != null && PhotonNetwork.room.MasterClientId == ID; }
    }

    public override string ToString()
    {
        return "#" + ID.ToString("00") + " '" + NickName + "'" + (IsMasterClient ? "(master)" : "") + (IsInactive ? " (inactive)" : "");
    }
}
