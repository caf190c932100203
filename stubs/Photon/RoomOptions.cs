// Stand-in for PUN classic's RoomOptions: the settings of a room to create.
public class RoomOptions
{
    public bool IsVisible = true;
    public bool IsOpen = true;
    public byte MaxPlayers;
    public int PlayerTtl;
    public int EmptyRoomTtl;
    public bool CleanupCacheOnLeave = true;
    public bool PublishUserId;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
}
