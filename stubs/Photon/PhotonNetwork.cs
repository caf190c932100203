// Stand-in for PUN classic's PhotonNetwork. There is no Photon cloud: an in-process server keeps the rooms, their
// players and properties; every operation is answered a frame later (or after its delay) through the PUN callbacks,
// called by name on every active script. Other clients exist only as the players the host adds (PhotonServer).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PhotonNetwork
{
    private class Pending
    {
        public int frame;
        public float at;
        public Action action;
    }

    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static List<int> manuallyAllocatedViewIds = new List<int>();
    public static float BackgroundTimeout = 60f;
    public static AuthenticationValues AuthValues;

    internal static readonly List<Room> sRooms = new List<Room>();
    private static readonly List<Pending> sPending = new List<Pending>();
    private static PhotonHandler sHandler;
    private static int sLastViewId;
    private static bool sJoiningLobby;

    public static ConnectionState connectionState { get; private set; }
    public static bool insideLobby { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, -1, string.Empty);
    public static List<FriendInfo> Friends { get; private set; }

    public static bool connected
    {
        get { return connectionState == ConnectionState.Connected; }
    }

    public static string playerName
    {
        get { return player.NickName; }
        set { player.NickName = value; }
    }

    public static bool isMasterClient
    {
        get { return player.IsMasterClient; }
    }

    /// <summary>Every player of the room, inactive ones too.</summary>
    public static PhotonPlayer[] playerList
    {
        get { return room == null ? new PhotonPlayer[0] : room.mPlayers.ToArray(); }
    }

    /// <summary>The server's clock in seconds.</summary>
    public static double time
    {
        // This is the local clock since start-up, so no other client shares it. In PUN,
        // PhotonNetwork.time is the server's timestamp, the same for every client in a room.
        get { return Time.realtimeSinceStartup; }
    }

    /// <summary>
    /// The game version is ignored here, so clients of different versions are not kept apart as PUN
    /// keeps them.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectionState != ConnectionState.Disconnected)
        {
            return false;
        }
        connectionState = ConnectionState.Connecting;
        player.UserId = AuthValues != null ? AuthValues.UserId : player.UserId;
        Later(() =>
        {
            if (!Photon.Host.PhotonServer.Reachable || Application.internetReachability == NetworkReachability.NotReachable)
            {
                connectionState = ConnectionState.Disconnected;
                Callback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                return;
            }
            connectionState = ConnectionState.Connected;
            Callback("OnConnectedToMaster");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (connectionState == ConnectionState.Disconnected)
        {
            return;
        }
        connectionState = ConnectionState.Disconnecting;
        Later(() =>
        {
            Exit(true);
            connectionState = ConnectionState.Disconnected;
            insideLobby = sJoiningLobby = false;
            Callback("OnDisconnectedFromPhoton");
        });
    }

    public static bool JoinLobby()
    {
        return JoinLobby(TypedLobby.Default);
    }

    /// <summary>
    /// The lobby type is ignored, so there is one lobby for all rooms, while PUN keeps a separate
    /// room list per typed lobby.
    /// </summary>
    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!connected || room != null || insideLobby || sJoiningLobby)
        {
            Debug.LogWarning("JoinLobby ignored: not on the master server or already in (or joining) a lobby.");
            return false;
        }
        sJoiningLobby = true;
        Later(() =>
        {
            sJoiningLobby = false;
            insideLobby = true;
            Callback("OnJoinedLobby");
            Callback("OnReceivedRoomListUpdate");
        });
        return true;
    }

    public static bool LeaveLobby()
    {
        if (!insideLobby)
        {
            return false;
        }
        Later(() =>
        {
            insideLobby = false;
            Callback("OnLeftLobby");
        });
        return true;
    }

    /// <summary>
    /// The lobby argument is ignored here and in JoinOrCreateRoom; PUN lists the new room in that
    /// lobby.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        return RoomOperation(() =>
        {
            if (FindRoom(roomName) != null)
            {
                Fail("OnPhotonCreateRoomFailed", ErrorCode.GameIdAlreadyExists, "A game with the specified id already exist.");
                return;
            }
            Enter(Open(roomName ?? Guid.NewGuid().ToString(), roomOptions), true);
        });
    }

    public static bool JoinRoom(string roomName)
    {
        return RoomOperation(() => Join(FindRoom(roomName), "OnPhotonJoinRoomFailed"));
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        return RoomOperation(() =>
        {
            Room existing = FindRoom(roomName);
            if (existing == null)
            {
                Enter(Open(roomName, roomOptions), true);
            }
            else
            {
                Join(existing, "OnPhotonJoinRoomFailed");
            }
        });
    }

    /// <summary>Joins an open, visible room that is not full and holds every expected property, or fails.</summary>
    public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null)
    {
        // The matchmaking mode, lobby, SQL filter and expected users are ignored. The first
        // matching room in creation order is taken and no slots are reserved, unlike PUN.
        return RoomOperation(() =>
        {
            Room found = sRooms.FirstOrDefault(r => r.IsOpen && r.IsVisible && !Full(r)
                && (expectedMaxPlayers == 0 || r.MaxPlayers == expectedMaxPlayers)
                && (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(p => Equals(r.CustomProperties[p.Key], p.Value))));
            if (found == null)
            {
                Fail("OnPhotonRandomJoinFailed", ErrorCode.NoRandomMatchFound, "No match found");
                return;
            }
            Enter(found, false);
        });
    }

    /// <summary>Comes back into a room this user left, as the player it was, while the room keeps it inactive.</summary>
    public static bool ReJoinRoom(string roomName)
    {
        return RoomOperation(() =>
        {
            Room found = FindRoom(roomName);
            PhotonPlayer previous = found == null ? null : found.mPlayers.FirstOrDefault(p => p.IsInactive && p.UserId == player.UserId);
            if (previous == null)
            {
                Fail("OnPhotonJoinRoomFailed", ErrorCode.GameDoesNotExist, "Game does not exist");
                return;
            }
            found.mPlayers.Remove(previous);
            player.ID = previous.ID;
            Enter(found, false);
        });
    }

    public static bool LeaveRoom()
    {
        if (room == null)
        {
            return false;
        }
        Later(() =>
        {
            Exit(false);
            Callback("OnLeftRoom");
            Callback("OnConnectedToMaster");
        });
        return true;
    }

    public static RoomInfo[] GetRoomList()
    {
        return sRooms.Where(r => r.IsVisible).Cast<RoomInfo>().ToArray();
    }

    /// <summary>Looks up which of these users are connected (this client or the host's players) and in which room.</summary>
    public static bool FindFriends(string[] friendsToFind)
    {
        if (!connected)
        {
            return false;
        }
        Later(() =>
        {
            Friends = friendsToFind.Select(id =>
            {
                Room inRoom = sRooms.FirstOrDefault(r => r.Active.Any(p => p.UserId == id));
                bool online = inRoom != null || (player.UserId == id) || Photon.Host.PhotonServer.sOnline.Contains(id);
                return new FriendInfo { UserId = id, IsOnline = online, Room = inRoom != null ? inRoom.Name : string.Empty };
            }).ToList();
            Callback("OnUpdatedFriendList");
        });
        return true;
    }

    /// <summary>Instantiates a registered prefab as this client's networked object.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null)
    {
        // Group and instantiation data are ignored, and nothing is sent to other clients. PUN
        // hands the data to the PhotonView's instantiationData and creates the object on every
        // client in the room, and it refuses outside a room, while this spawns whenever called.
        return Spawn(player, prefabName, position, rotation);
    }

    public static void Destroy(GameObject targetGo)
    {
        // This destroys only the local object, with no ownership check. PUN's Destroy removes a
        // networked object on all clients and logs an error when this client may not destroy it.
        UnityEngine.Object.Destroy(targetGo);
    }

    internal static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate: no prefab " + prefabName);
            return null;
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
        PhotonView[] views = go.GetComponentsInChildren<PhotonView>(true);
        foreach (PhotonView view in views)
        {
            view.viewID = owner.ID * 1000 + ++sLastViewId;
            view.ownerId = owner.ID;
        }
        go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner, views.FirstOrDefault()), SendMessageOptions.DontRequireReceiver);
        return go;
    }

    /// <summary>Runs the action from the next frame on, after the given seconds.</summary>
    internal static void Later(Action action, float delay = 0f)
    {
        if (sHandler == null)
        {
            sHandler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
        }
        sPending.Add(new Pending { frame = Time.frameCount, at = Time.realtimeSinceStartup + delay, action = action });
    }

    internal static void Dispatch()
    {
        foreach (Pending due in sPending.Where(p => p.frame < Time.frameCount && p.at <= Time.realtimeSinceStartup).ToArray())
        {
            sPending.Remove(due);
            due.action();
        }
    }

    /// <summary>Calls a PUN callback on every active script that has it.</summary>
    internal static void Callback(string name, params object[] args)
    {
        foreach (GameObject go in UnityEngine.Host.Engine.GameObjects().Where(g => g.activeInHierarchy).ToArray())
        {
            foreach (UnityEngine.MonoBehaviour script in go.GetComponents<UnityEngine.MonoBehaviour>())
            {
                if (script != null && script.enabled && UnityEngine.Host.Messenger.Find(script.GetType(), name, args.Length) != null)
                {
                    UnityEngine.Host.Messenger.Call(script, name, args);
                }
            }
        }
    }

    internal static void Reset()
    {
        sRooms.Clear();
        sPending.Clear();
        connectionState = ConnectionState.Disconnected;
        insideLobby = sJoiningLobby = false;
        room = null;
        player = new PhotonPlayer(true, -1, string.Empty);
        Friends = null;
        AuthValues = null;
    }

    internal static Room FindRoom(string roomName)
    {
        return sRooms.FirstOrDefault(r => r.Name == roomName);
    }

    /// <summary>Opens a room; a client in the lobby hears the room list's update.</summary>
    internal static Room Open(string roomName, RoomOptions options)
    {
        Room created = new Room(roomName, options ?? new RoomOptions());
        sRooms.Add(created);
        Later(() =>
        {
            if (insideLobby)
            {
                Callback("OnReceivedRoomListUpdate");
            }
        });
        return created;
    }

    internal static bool Full(Room r)
    {
        return r.MaxPlayers != 0 && r.mPlayers.Count >= r.MaxPlayers;
    }

    /// <summary>Puts a player into a room (the first one in is its master client).</summary>
    internal static void Add(Room r, PhotonPlayer p)
    {
        if (p.ID <= 0)
        {
            p.ID = ++r.mLastActor;
        }
        r.mPlayers.Add(p);
        if (r.MasterClientId == 0)
        {
            r.MasterClientId = p.ID;
        }
    }

    /// <summary>A player goes: it stays inactive while the room keeps players for a time, else it is removed; a
    /// leaving master hands over to the next active player.</summary>
    internal static void Remove(Room r, PhotonPlayer p, bool keepInactive)
    {
        if (keepInactive && r.mOptions.PlayerTtl > 0)
        {
            p.IsInactive = true;
        }
        else
        {
            r.mPlayers.Remove(p);
        }
        if (r.MasterClientId == p.ID)
        {
            PhotonPlayer next = r.Active.OrderBy(a => a.ID).FirstOrDefault();
            r.MasterClientId = next != null ? next.ID : 0;
            if (next != null && room == r)
            {
                Later(() => Callback("OnMasterClientSwitched", next));
            }
        }
        if (!r.Active.Any())
        {
            sRooms.Remove(r);
        }
    }

    private static bool RoomOperation(Action operation)
    {
        if (!connected || room != null)
        {
            Debug.LogError("Room operation refused: not connected to the master server or already in a room.");
            return false;
        }
        Later(() =>
        {
            if (connected && room == null)
            {
                operation();
            }
        });
        return true;
    }

    private static void Join(Room r, string failCallback)
    {
        if (r == null)
        {
            Fail(failCallback, ErrorCode.GameDoesNotExist, "Game does not exist");
        }
        else if (!r.IsOpen)
        {
            Fail(failCallback, ErrorCode.GameClosed, "Game closed");
        }
        else if (Full(r))
        {
            Fail(failCallback, ErrorCode.GameFull, "Game full");
        }
        else
        {
            Enter(r, false);
        }
    }

    private static void Enter(Room r, bool created)
    {
        insideLobby = false;
        Add(r, player);
        room = r;
        if (created)
        {
            Callback("OnCreatedRoom");
        }
        Callback("OnJoinedRoom");
    }

    private static void Exit(bool keepInactive)
    {
        if (room != null)
        {
            Remove(room, player, keepInactive);
            room = null;
        }
        player = new PhotonPlayer(true, -1, player.NickName) { UserId = player.UserId };
    }

    private static void Fail(string callback, short code, string message)
    {
        Callback(callback, new object[] { new object[] { code, message } });
    }
}
