// Stand-in for PUN classic's Room: the room the client is in. Here the in-process server keeps it: its players
// (active and inactive), master client and custom properties.
using System.Collections.Generic;
using System.Linq;

public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> mPlayers = new List<PhotonPlayer>();
    internal readonly RoomOptions mOptions;
    internal int mLastActor;

    internal Room(string name, RoomOptions options) : base(name, options.CustomRoomProperties == null ? null : new ExitGames.Client.Photon.Hashtable().Merge(options.CustomRoomProperties))
    {
        mOptions = options;
        mMaxPlayers = options.MaxPlayers;
        mIsOpen = options.IsOpen;
        mIsVisible = options.IsVisible;
    }

    public int MasterClientId { get; internal set; }

    public override int PlayerCount
    {
        get { return mPlayers.Count; }
    }

    /// <summary>Merges the properties into the room's and tells every client of the room (a frame later).</summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
    {
        ExitGames.Client.Photon.Hashtable changed = new ExitGames.Client.Photon.Hashtable().Merge(propertiesToSet);
        PhotonNetwork.Later(() =>
        {
            CustomProperties.Merge(changed);
            if (PhotonNetwork.room == this)
            {
                PhotonNetwork.Callback("OnPhotonCustomRoomPropertiesChanged", changed);
            }
        });
    }

    internal IEnumerable<PhotonPlayer> Active
    {
        get { return mPlayers.Where(p => !p.IsInactive); }
    }
}
