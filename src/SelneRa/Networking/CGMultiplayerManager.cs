/*
 * Creates one Photon network manager on a GameObject that survives scene loads and passes lobby,
 * room, friend and room-property calls on to it. The status properties read false or null while no
 * manager exists. The forwarding methods have no such check, so Init must run first. Each callback
 * given to Init joins OnNetworkEventCall, and DeInit stops the manager only once the last one is
 * gone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelneRa.Networking
{
    /// <summary>
    /// Facade of the multiplayer network layer.
    /// </summary>
    public static class CGMultiplayerManager
    {
        /// <summary>
        /// How well the connection to the other players is doing.
        /// </summary>
        public enum NetworkQuality
        {
            Good,
            Poor,
            Bad,
            VeryBad
        }

        /// <summary>The callbacks registered by Init: they hear the events of the network manager (Photon here).</summary>
        public static NetworkEventCallback OnNetworkEventCall;

        private static INetworkManager mNetworkManager;

        public static bool pIsMaster
        {
            get { return mNetworkManager != null && mNetworkManager.pIsMaster; }
        }

        public static bool pIsRoomFull
        {
            // Full when the players in the room reach its maximum, e.g. 2 of 2 under
            // JoinOrCreateRoom's default of two players.
            get { return mNetworkManager != null && mNetworkManager.pIsInRoom && mNetworkManager.pPlayersInRoom >= mNetworkManager.pMaxPlayersInCurrentRoom; }
        }

        public static CGNetworkPlayer LocalPlayer
        {
            get { return mNetworkManager == null ? null : mNetworkManager.LocalPlayer; }
        }

        public static bool pIsRunning
        {
            get { return (Object)mNetworkManager != null && mNetworkManager.pIsRunning; }
        }

        public static bool pIsConnected
        {
            get { return (Object)mNetworkManager != null && mNetworkManager.pIsConnected; }
        }

        public static void Init(bool connectToServerOnInit, NetworkEventCallback callback)
        {
            // The cast to UnityEngine.Object uses Unity's equality, which treats a destroyed
            // component as null, so a destroyed manager is replaced with a new one.
            if (mNetworkManager == null || (Object)mNetworkManager == null)
            {
                GameObject go = new GameObject("CGPhotonNetworkManager");
                Object.DontDestroyOnLoad(go);
                mNetworkManager = go.AddComponent<CGPhotonNetworkManager>();
            }
            // Each Init adds its callback, so each one needs a matching DeInit before the manager
            // stops.
            OnNetworkEventCall += callback;
            mNetworkManager.Init(connectToServerOnInit);
        }

        /// <summary>Stops hearing the network; the network stops when no one else hears it.</summary>
        public static void DeInit(NetworkEventCallback callback)
        {
            OnNetworkEventCall -= callback;
            // The manager is told to stop only when no callback is left, and the field keeps its
            // reference, so a later Init calls Init on that same manager again.
            if (mNetworkManager != null && OnNetworkEventCall == null)
            {
                mNetworkManager.DeInit();
            }
        }

        /// <summary>Asks which of these users (Photon user ids) are online; Photon answers OnUpdatedFriendList.</summary>
        public static void FetchFriendsStatus(string[] friendsId)
        {
            mNetworkManager.FetchFriendsStatus(friendsId);
        }

        public static void JoinLobby()
        {
            mNetworkManager.JoinLobby();
        }

        public static void JoinOrCreateRoom(Dictionary<string, object> inCustomProperties, int inMaxPlayers = 2, bool isOpen = true, bool isVisible = true)
        {
            mNetworkManager.JoinOrCreateRoom(inCustomProperties, inMaxPlayers, isOpen, isVisible);
        }

        public static void JoinPrivateRoom(string roomName)
        {
            mNetworkManager.JoinPrivateRoom(roomName);
        }

        public static void LeaveRoom()
        {
            mNetworkManager.LeaveRoom();
        }

        public static void SetRoomProperty(Dictionary<string, object> properties)
        {
            mNetworkManager.SetRoomProperty(properties);
        }
    }
}
