// Host control of the Photon stand-in (not PUN API): the in-process server's reachability, and the other clients,
// which exist only as players the host (play's `remote` lines) or a test adds, moves and removes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Photon.Host
{
    public static class PhotonServer
    {
        /// <summary>False makes every connect attempt fail (OnFailedToConnectToPhoton).</summary>
        public static bool Reachable = true;

        internal static readonly HashSet<string> sOnline = new HashSet<string>();

        /// <summary>Drops every room, player and pending answer (tests start each case from a blank server).</summary>
        public static void Reset()
        {
            Reachable = true;
            sOnline.Clear();
            PhotonNetwork.Reset();
        }

        /// <summary>Another client connects to the server as this user, in no room: FindFriends finds it online.</summary>
        public static void Connect(string userId)
        {
            sOnline.Add(userId);
        }

        /// <summary>The other client of this user disconnects: FindFriends finds it offline.</summary>
        public static void Disconnect(string userId)
        {
            sOnline.Remove(userId);
        }

        /// <summary>Another client connects as this user and joins the named room (the local client's room when no
        /// name is given; a named room that does not exist is created with these properties, for two players).</summary>
        public static PhotonPlayer Join(string name, string roomName = null, ExitGames.Client.Photon.Hashtable properties = null)
        {
            Room room = roomName == null ? PhotonNetwork.room : PhotonNetwork.FindRoom(roomName) ?? PhotonNetwork.Open(roomName, new RoomOptions { MaxPlayers = 2, CustomRoomProperties = properties });
            if (room == null || !room.IsOpen || PhotonNetwork.Full(room))
            {
                Debug.LogWarning("remote join: no open room with a free place");
                return null;
            }
            PhotonPlayer remote = new PhotonPlayer(false, 0, name);
            sOnline.Add(name);
            PhotonNetwork.Add(room, remote);
            if (room == PhotonNetwork.room)
            {
                PhotonNetwork.Later(() => PhotonNetwork.Callback("OnPhotonPlayerConnected", remote));
            }
            return remote;
        }

        /// <summary>The other client leaves its room: inactive while the room keeps players (its player time to
        /// live), then gone (OnPhotonPlayerDisconnected).</summary>
        public static void Leave(PhotonPlayer remote)
        {
            Room room = PhotonNetwork.sRooms.FirstOrDefault(r => r.mPlayers.Contains(remote));
            sOnline.Remove(remote.UserId);
            if (room == null)
            {
                return;
            }
            PhotonNetwork.Remove(room, remote, true);
            PhotonNetwork.Later(() =>
            {
                room.mPlayers.Remove(remote);
                if (room == PhotonNetwork.room)
                {
                    PhotonNetwork.Callback("OnPhotonPlayerDisconnected", remote);
                }
            }, remote.IsInactive ? room.mOptions.PlayerTtl / 1000f : 0f);
        }

        /// <summary>The other client calls an RPC on a networked object; this client runs it a frame later.</summary>
        public static void Rpc(PhotonPlayer remote, PhotonView view, string methodName, params object[] parameters)
        {
            PhotonNetwork.Later(() => view.Execute(methodName, remote, parameters));
        }

        /// <summary>The other client instantiates a registered prefab as its networked object.</summary>
        public static void Instantiate(PhotonPlayer remote, string prefabName)
        {
            PhotonNetwork.Later(() => PhotonNetwork.Spawn(remote, prefabName, Vector3.zero, Quaternion.identity));
        }

        /// <summary>The players of the local client's room that other clients play.</summary>
        public static IEnumerable<PhotonPlayer> Remotes
        {
            get { return PhotonNetwork.playerList.Where(p => !p.IsLocal); }
        }
    }
}
