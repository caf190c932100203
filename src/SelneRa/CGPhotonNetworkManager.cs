/*
 * Wraps the Photon PUN client behind the game's network manager interface, covering connecting,
 * lobbies, rooms, room properties and player presence. Init adds a PhotonView, listens for
 * connectivity changes and may start connecting. Every connect request goes through a retry
 * coroutine that counts attempts against a configured limit. Photon callbacks are turned into
 * CGNetworkEventCode notifications through the single CGMultiplayerManager.OnNetworkEventCall
 * delegate. Room property writes are queued and flushed from Update at a throttled rate, and
 * incoming property changes are cached and handed to PlayerManager's players. The last joined room
 * name is kept so that a reconnect rejoins it, until leaving, a failed join or a long absence
 * clears it.
 */
using Photon;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using ExitGames.Client.Photon;
using SelneRa.Gameplay;

namespace SelneRa
{
    public class CGPhotonNetworkManager : PunBehaviour, SelneRa.Networking.INetworkManager
    {
        /// <summary>
        /// Room property written once, when a room is requested, with the server epoch time.
        /// OnJoinedRoom reads it into mRoomStartTime, and pRoomTime is built on it.
        /// </summary>
        public const string PHTN_PROPKEY_ROOMSTART = "RoomStartTime";
        /// <summary>
        /// Room property holding the master client's Photon actor ID. Only the master writes it,
        /// through the pMasterPhotonID setter.
        /// </summary>
        public const string PHTN_PROPKEY_MASTERID = "MasterID";
        /// <summary>
        /// A value of -1, which is also the default, means connection retries are unlimited.
        /// </summary>
        public const string GDATACFG_KEY_RETRY_LIMIT = "RetryLimit";
        public const string GDATACFG_KEY_RETRY_WAIT = "RetryWait";
        public const string GDATACFG_KEY_PHTN_BG_TIMEOUT = "PhotonBackgroundTimeout";

        public bool pIsRunning { get { return mIsRunning; } }
        public bool pIsConnected { get { return PhotonNetwork.connected; } }
        public bool pIsInLobby { get { return PhotonNetwork.insideLobby; } }
        public bool pIsInRoom { get { return PhotonNetwork.room != null; } }
        /// <summary>
        /// mJoinCount rises on every OnJoinedRoom and is reset by LeaveRoom and by a permanent
        /// local disconnect, so a count above 1 means the same room was joined again.
        /// </summary>
        public bool pWasRejoined { get { return mJoinCount > 1; } }
        public bool pIsMaster { get { return PhotonNetwork.isMasterClient; } }
        /// <summary>
        /// Both TTLs are in milliseconds. pPlayerTtl is also the limit on how long the app may be
        /// out of focus before a rejoin is given up in OnDisconnectedFromPhoton.
        /// </summary>
        public int pPlayerTtl { get { return GameDataConfig.GetInt(GDATACFG_KEY_PLAYER_TTL, 25000); } }
        public int pRoomTtl { get { return GameDataConfig.GetInt(GDATACFG_KEY_ROOM_TTL, 20000); } }
        /// <summary>
        /// Returns -1 outside a room, so a caller can tell "no room" apart from an empty room.
        /// </summary>
        public int pPlayersInRoom { get { return pIsInRoom ? PhotonNetwork.room.PlayerCount : -1; } }
        public int pMaxPlayersInCurrentRoom { get { return pIsInRoom ? PhotonNetwork.room.MaxPlayers : 0; } }
        /// <summary>
        /// Maps the master's Photon ID, taken from the room property, to the game's own player ID.
        /// Gives -1 when the property is absent or no CGPhotonPlayer has that Photon ID.
        /// </summary>
        public int pMasterID
        {
            get
            {
                CGPhotonPlayer player = CGPhotonPlayer.GetPlayerWithPhotonID(pMasterPhotonID);
                return player != null ? player.ID : -1;
            }
        }
        public int pMasterPhotonID
        {
            get
            {
                // Reads from the live room while inside one and from mCachedProperties otherwise,
                // so the last known master ID is still available after leaving.
                return pRoomProperties.ContainsKey(PHTN_PROPKEY_MASTERID) ? (int)pRoomProperties[PHTN_PROPKEY_MASTERID] : -1;
            }
            // Goes through SetRoomProperty, so the write is dropped when not in a room and
            // otherwise reaches the server only at the next throttled flush.
            private set
            {
                SetRoomProperty(PHTN_PROPKEY_MASTERID, value);
            }
        }
        public string pConnectionState { get { return PhotonNetwork.connectionState.ToString(); } }
        /// <summary>
        /// Adds PhotonNetwork.time, taken as seconds, to the room's start epoch. Before any room
        /// has been joined the base is mRoomStartTime's -1.
        /// </summary>
        public DateTime pRoomTime { get { return TimeUtilities.GetEpoch2DateTime(pUnixEpochRoomStart).AddSeconds(pServerTicks); } }
        public double pServerTicks { get { return PhotonNetwork.time; } }
        public FriendInfo[] pFriends { get { return GetFriends().ToArray(); } }
        public SelneRa.Networking.CGNetworkPlayer LocalPlayer { get { return mLocalPlayer; } }

        /// <summary>
        /// While true, ConnectToServer ignores the retry limit and keeps retrying.
        /// </summary>
        private bool mIsInPrivateRoom = false;
        private bool mIsRunning = false;
        private const string DefaultLogPrefix = "CGPhotonNetwork: ";
        private const string GDATACFG_KEY_PLAYER_TTL = "PlayerTtlmsec";
        private const string GDATACFG_KEY_ROOM_TTL = "RoomTtlmsec";
        private const string GDATACFG_KEY_PVT_ROOM_TTL = "PvtRoomTtlmsec";
        /// <summary>
        /// Resent-reliable-command count sampled about once a second by UpdateRRCCountEvery.
        /// pRRCDelta measures the growth since that sample.
        /// </summary>
        private int mPrevRRC;
        private int mJoinCount;
        /// <summary>
        /// Incremented just before each connect attempt, and reset on a successful master
        /// connection or after the retry limit is reached.
        /// </summary>
        private int mRetryAttempt;
        private bool istryingtoconnectpopdisplayed;
        private bool isconnectionfailedpopdisplayed;
        /// <summary>
        /// Name of the room to rejoin after a reconnect. Null means the next master connection goes
        /// to the lobby instead.
        /// </summary>
        private string mLastRoomName = null;
        /// <summary>
        /// DateTime.MinValue means no absence is recorded. It is set on pause inside a room or on
        /// losing internet, and cleared on joining a room.
        /// </summary>
        private DateTime mLastOutOfFocus = DateTime.MinValue;
        private float mRoomPropertyUpdateDuration = 0.25f;
        /// <summary>
        /// Starting at float.MinValue makes the first Update inside a room flush the property queue
        /// at once.
        /// </summary>
        private float mLastTimeRoomPropertyUpdated = float.MinValue;
        private PhotonView mPhotonView = null;
        /// <summary>
        /// Options from the last public join request, reused by OnPhotonRandomJoinFailed to create
        /// the room itself.
        /// </summary>
        private RoomOptions mRoomOptionsTriedToJoin = null;
        private DisconnectCause? mLastDisconnectCause = null;
        private SelneRa.Networking.CGNetworkPlayer mLocalPlayer = null;
        /// <summary>
        /// Pending property batches in the order they were set. They are stored by reference, so
        /// changing a dictionary after passing it in changes what gets sent.
        /// </summary>
        private List<Dictionary<string, object>> mRoomPropertiesToUpdated = new List<Dictionary<string, object>>();
        /// <summary>
        /// A non-null RetryConnection means a connect attempt is already scheduled, and
        /// ConnectToServer then does nothing.
        /// </summary>
        private Coroutine mUpdateRRCCount = null, RetryConnection = null, mActivityMonitor = null, PoorNetworkDialog = null;
        private int mPrevMasterPhotonId = -1;
        private bool mRRCTrack = true;
        private bool canShowConnectionRetryPopUp = true;
        /// <summary>
        /// Stays -1 until OnJoinedRoom reads the room start property, and is set back to -1 when
        /// the local player disconnects permanently.
        /// </summary>
        private long mRoomStartTime = -1;
        /// <summary>
        /// Merged copy of every room property change received. Reads fall back to it outside a
        /// room, so values survive leaving.
        /// </summary>
        private ExitGames.Client.Photon.Hashtable mCachedProperties = new ExitGames.Client.Photon.Hashtable();
        /// <summary>
        /// Network player wrappers keyed by Photon ID. Entries are added on join or lookup and
        /// removed only on a permanent disconnect.
        /// </summary>
        private List<SelneRa.Networking.CGNetworkPlayer> mNetworkPlayersCache = new List<SelneRa.Networking.CGNetworkPlayer>();

        private int pCurrentRRC
        {
            get
            {
                // Reads 0 while disconnected, so the delta below cannot go negative from a dead
                // peer.
                return PhotonNetwork.connected ? PhotonNetwork.networkingPeer.ResentReliableCommands : 0;
            }
        }
        private int pRRCDelta
        {
            get
            {
                // Example: a sample of 12 and a current count of 15 give 3. A current count of 4,
                // after the counter restarts, would give -1 and is clamped to 0.
                int delta = pCurrentRRC - mPrevRRC;
                return delta < 0 ? 0 : delta;
            }
        }
        private long pUnixEpochRoomStart { get { return mRoomStartTime; } }
        private ExitGames.Client.Photon.Hashtable pRoomProperties
        {
            get
            {
                // The live room's properties while joined, otherwise the cache built from earlier
                // change callbacks.
                return pIsInRoom ? PhotonNetwork.room.CustomProperties : mCachedProperties;
            }
        }
        private DisconnectCause? pLastDisconnectCause
        {
            get { return mLastDisconnectCause; }
            set
            {
                CGDebug.Log("Last Disconnect cause set: " + value);
                mLastDisconnectCause = value;
            }
        }

        private void Start()
        {
            // Flush interval for queued room properties, configurable and 0.25 s by default.
            mRoomPropertyUpdateDuration = GameDataConfig.GetFloat("RoomPropertyUpdateTime", 0.25f);
        }
        private void Update()
        {
            // Throttles room property sends to one SetCustomProperties call per interval, whatever
            // the number of SetRoomProperty calls in between.
            if(pIsInRoom && (Time.time - mLastTimeRoomPropertyUpdated > mRoomPropertyUpdateDuration))
            {
                UpdateRoomProperty();
            }
        }
        private void OnApplicationPause(bool paused)
        {
            // Pausing is recorded only inside a room, because the time matters only when deciding
            // whether the room still holds this player for a rejoin.
            if(pIsInRoom && paused)
                mLastOutOfFocus = DateTime.Now;
        }
        private void OnInternetStateChange(ConnectivityMonitor.Status status)
        {
            // Coming back online starts a non-silent connect. Going offline records the time for
            // the TTL check and hides the retry popup.
            if (status == ConnectivityMonitor.Status.Online)
            {
                ConnectToServer();
            }
            else
            {
                mLastOutOfFocus = DateTime.Now;
                ShowConnectionRetryPopUp(false);
            }
        }

        public void Init(bool connectToServerOnInit)
        {
            mIsRunning = true;

            // The view is added only once, so calling Init again does not attach a second
            // PhotonView.
            if (mPhotonView == null)
            {
                mPhotonView = gameObject.AddComponent<PhotonView>();
                photonView.viewID = 500; //just any valid id to prevent unmanaged photon view warning
                photonView.synchronization = ViewSynchronization.ReliableDeltaCompressed;
                PhotonNetwork.BackgroundTimeout = 0.25f; //Fix for photon viewId not allocated when a player job is pending.
                // Registering the fixed ID as manually allocated stops PUN from handing it out to
                // another view.
                PhotonNetwork.manuallyAllocatedViewIds.Add(photonView.viewID);
            }

            ConnectivityMonitor.AddListener(OnInternetStateChange);

            // InitComplete is raised before any connection attempt starts.
            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.InitComplete);

            if (connectToServerOnInit)
            {
                ConnectToServer(true);
            }

            mRoomOptionsTriedToJoin = new RoomOptions();

            // Starts the one-second RRC sampling that GetNetworkQuality relies on.
            RunNetworkQualityMonitor(true);

            // Lets remote departures prune mNetworkPlayersCache and local departures reset the
            // rejoin state. DeInit removes the handler.
            SelneRa.Gameplay.PlayerManager.OnPlayerDisconnectingPermanently += OnPlayerDisconnectedPermanently;

            LogVital("Initialised");
        }
        public void DeInit()
        {
            // mIsRunning is cleared first so that the disconnect below does not trigger an
            // automatic reconnect in OnDisconnectedFromPhoton.
            mIsRunning = false;
            RunNetworkQualityMonitor(false);
            // Clearing the delegate means no subscriber receives any event after this point,
            // including the disconnect that follows.
            SelneRa.Networking.CGMultiplayerManager.OnNetworkEventCall = null;

            ConnectivityMonitor.RemoveListener(OnInternetStateChange);

            SelneRa.Gameplay.PlayerManager.OnPlayerDisconnectingPermanently -= OnPlayerDisconnectedPermanently;
            LogVital("De-Initialised");

            if (pIsConnected)
            {
                DisconnectFromServer();
            }
        }
        /// <summary>
        /// Restarts the connection by disconnecting and letting OnDisconnectedFromPhoton reconnect.
        /// It does nothing when not running, or when running but not connected.
        /// </summary>
        public void ReInit()
        {
            if (!mIsRunning)
            {
                LogError("Not running, ignoring re-init ");
                return;
            }

            if (pIsConnected)
                DisconnectFromServer(); //It will reconnect once disconnected
        }
        public void AllowRetryConnectionMessageBox(bool state)
        {
            canShowConnectionRetryPopUp = state;
        }
        /// <summary>
        /// Calls GetRoomProperty once for each value type the game reads, so those generic
        /// instantiations are referenced for ahead-of-time platforms. Calling it always throws.
        /// </summary>
        public void UsedOnlyForAOTCodeGeneration()
        {
            this.GetRoomProperty<int>("temp", 0);
            this.GetRoomProperty<bool>("temp", false);
            this.GetRoomProperty<float>("temp", 0);
            this.GetRoomProperty<string>("temp", string.Empty);
            this.GetRoomProperty<double>("temp", 0.0);
            this.GetRoomProperty<SelneRa.Gameplay.Player.Status>("temp", SelneRa.Gameplay.Player.Status.Initialising);
            this.GetRoomProperty<SelneRa.Gameplay.Player.AppStatus>("temp", SelneRa.Gameplay.Player.AppStatus.None);
            this.GetRoomProperty<TournamentStages>("temp", TournamentStages.None);
            throw new System.InvalidOperationException("This method is used for AOT code generation only. Do not call it at runtime.");
        }

        #region INetworkConnect
        public void ConnectToServer()
        {
            ConnectToServer(false);
        }
        /// <summary>
        /// Starts at most one pending attempt and only while disconnected. The first attempt waits
        /// 0 s and later ones wait RetryWait, 5 s by default. Example: with RetryLimit 3, attempts
        /// 1 to 3 run; after the third fails mRetryAttempt is 3, which is not below 3, so the
        /// give-up branch runs. Private rooms skip the limit.
        /// </summary>
        public void ConnectToServer(bool isSilent)
        {
            if (!pIsConnected && RetryConnection == null)
            {
                var retry_count = GameDataConfig.GetInt(GDATACFG_KEY_RETRY_LIMIT, -1);

                if (mIsInPrivateRoom || retry_count == -1 || mRetryAttempt < retry_count)
                {
                    float wait = (mRetryAttempt > 0) ? GameDataConfig.GetFloat(GDATACFG_KEY_RETRY_WAIT, 5) : 0;
                    RetryConnection = StartCoroutine(WaitAndTryToConnect(wait, isSilent));
                }
                else
                {
                    CGDebug.LogError("All retry attempts failed");
                    // The counter is reset so a later call starts a fresh series. CancelRejoin may
                    // raise JoinRoomFailed before ConnectionLost is raised with the last known
                    // cause.
                    mRetryAttempt = 0;
                    ShowConnectionLostPopUp(true);
                    CancelRejoin();
                    CallSubscribers(SelneRa.Networking.CGNetworkEventCode.ConnectionLost, pLastDisconnectCause);
                }
            }
        }
        /// <summary>
        /// While running, this leads to a reconnect through OnDisconnectedFromPhoton.
        /// </summary>
        public void DisconnectFromServer()
        {
            PhotonNetwork.Disconnect();
        }
        public void JoinLobby(string name = null)
        {
            Log("Joining lobby", CGDebug.Mask.Networking);

            // A null or empty name joins the default lobby. Any other name joins a default-type
            // lobby of that name.
            if (string.IsNullOrEmpty(name))
            {
                PhotonNetwork.JoinLobby();
            }
            else
            {
                TypedLobby lobby = new TypedLobby(name, LobbyType.Default);
                PhotonNetwork.JoinLobby(lobby);
            }
        }
        public void LeaveLobby()
        {
            Log("Leaving lobby", CGDebug.Mask.Networking);

            PhotonNetwork.LeaveLobby();
        }
        /// <summary>
        /// Uses JoinOrCreateRoom by name, so whichever client arrives first creates the room and
        /// the others join it. A Ttl of -1 takes both TTLs from config, and any other value is used
        /// for both. expectedUserIds sets only the size: null gives 2, and three IDs give 4, one
        /// more for the local player.
        /// </summary>
        public void CreatePrivateRoom(string roomName, Dictionary<string, object> inCustomProperties, string[] expectedUserIds, int Ttl = -1 )
        {
            Log("Creating Private Room: " + roomName, CGDebug.Mask.Networking);

            mIsInPrivateRoom = true;

            RoomOptions lOptions = new RoomOptions();
            lOptions.CustomRoomPropertiesForLobby = new string[] { "PRN" };

            ExitGames.Client.Photon.Hashtable properties = inCustomProperties.StripToStringKeys();
            properties.Add(PHTN_PROPKEY_ROOMSTART, TimeUtilities.GetEpochTime(ServerTime.pCurrentTime));
            lOptions.CustomRoomProperties = properties;

            lOptions.IsOpen = true;
            lOptions.IsVisible = true;
            lOptions.PublishUserId = true;
            // Keeps a leaving player's buffered events in the room, which matters for rejoins
            // within the player TTL.
            lOptions.CleanupCacheOnLeave = false;
            lOptions.PlayerTtl = Ttl == -1 ? pPlayerTtl : Ttl;
            lOptions.EmptyRoomTtl = Ttl == -1 ? pRoomTtl : Ttl;
            lOptions.MaxPlayers = expectedUserIds == null ? (byte)2 : (byte)(expectedUserIds.Length + 1);

            PhotonNetwork.JoinOrCreateRoom(roomName, lOptions, null);
        }
        public void JoinPrivateRoom(string roomName)
        {
            Log("Joining Private Room: " + roomName, CGDebug.Mask.Networking);

            mIsInPrivateRoom = true;
            PhotonNetwork.JoinRoom(roomName);
        }
        /// <summary>
        /// The custom properties act both as the random-match filter and as the new room's
        /// lobby-visible properties. A second copy also gets the start time. That copy, saved in
        /// mRoomOptionsTriedToJoin, is only used if no match is found, so the stamp reflects when
        /// the request was made.
        /// </summary>
        public void JoinOrCreateRoom(Dictionary<string, object> inCustomProperties, int inMaxPlayers = 2, bool isOpen = true, bool isVisible = true)
        {
            Log("Joining Or Creating A Public Room");

            mIsInPrivateRoom = false;

            ExitGames.Client.Photon.Hashtable roomProperties = inCustomProperties.StripToStringKeys(); //Filter
            RoomOptions lOptions = new RoomOptions();
            lOptions.CustomRoomPropertiesForLobby = inCustomProperties.Keys.ToArray();

            ExitGames.Client.Photon.Hashtable roomCustomProperties = inCustomProperties.StripToStringKeys();
            roomCustomProperties.Add(PHTN_PROPKEY_ROOMSTART, TimeUtilities.GetEpochTime(ServerTime.pCurrentTime)); //Store at the time of room creation only
            lOptions.CustomRoomProperties = roomCustomProperties;

            lOptions.MaxPlayers = (byte)inMaxPlayers;
            lOptions.PlayerTtl = pPlayerTtl;
            lOptions.EmptyRoomTtl = pRoomTtl;

            lOptions.IsOpen = isOpen;
            lOptions.IsVisible = isVisible;
            lOptions.CleanupCacheOnLeave = false;

            // Uses the start-time-free copy as the filter, so an existing room's own start time
            // never prevents a match.
            PhotonNetwork.JoinRandomRoom(roomProperties, lOptions.MaxPlayers, MatchmakingMode.RandomMatching, null, null);
            mRoomOptionsTriedToJoin = lOptions;
        }
        /// <summary>
        /// Only the master can close the room. Zero max players, closed and hidden keep anyone new
        /// from entering, then the buffered RPC makes every client, this one included, leave.
        /// </summary>
        public void CloseRoom()
        {
            if (!pIsMaster) return;

            PhotonNetwork.room.MaxPlayers = 0;
            PhotonNetwork.room.IsOpen = false;
            PhotonNetwork.room.IsVisible = false;
            ForceAllToLeaveRoom();
        }
        public void LeaveRoom()
        {
            if (pIsInRoom)
            {
                Log("Leaving Room", CGDebug.Mask.Networking);
            }
            else
            {
                Log("Not in any room, ignoring leave room", CGDebug.Mask.Networking);
            }

            // The rejoin state is cleared before leaving so the next master connection goes to the
            // lobby rather than back into this room.
            mLastRoomName = null;
            mJoinCount = 0;

            StartCoroutine(WaitAndExitRoom());
        }
        /// <summary>
        /// The stored value is unboxed to T, so a type mismatch, such as a stored int read as long,
        /// throws InvalidCastException. Outside a room, lookups use the cached properties.
        /// </summary>
        public T GetRoomProperty<T>(string key, T defaultvalue)
        {
            if (HasRoomProperty(key))
            {
                return (T)pRoomProperties[key];
            }
            else
            {
                if (pIsInRoom)
                {
                    Log("Getter: Room property not found for key " + key + ", returning default.", CGDebug.Mask.Networking);
                }
                else
                {
                    LogError("Getter: NOTE* Not In Room!!!, returning default for key: " + key + ".");
                }
                return defaultvalue;
            }
        }
        public void SetRoomProperty(string key, object value)
        {
            Dictionary<string, object> temp = new Dictionary<string, object>();
            temp.Add(key, value);
            SetRoomProperty(temp);
        }
        /// <summary>
        /// Writes made offline, while disconnected or outside a room are dropped and not queued.
        /// Otherwise they are sent at the next Update flush, together with any other writes made in
        /// the same interval.
        /// </summary>
        public void SetRoomProperty(Dictionary<string, object> properties)
        {
            if (!ConnectivityMonitor.pIsInternetAvailable || !pIsConnected || !pIsInRoom)
            {
                LogError("Not in any room, ignoring room property set: " + properties.ToStringFull());
                return;
            }

            mRoomPropertiesToUpdated.Add(properties);
        }
        /// <summary>
        /// Merges the queued batches oldest first, so later values win. Example: [{A:1},{A:2,B:3}]
        /// sends {A:2,B:3}. The timestamp moves even when the queue is empty, so the queue is
        /// checked once per interval. The cache changes only when the server's change callback
        /// arrives.
        /// </summary>
        private void UpdateRoomProperty()
        {
            if (mRoomPropertiesToUpdated.Count > 0)
            {
                ExitGames.Client.Photon.Hashtable ht_updated_properties = new ExitGames.Client.Photon.Hashtable();

                while (mRoomPropertiesToUpdated.Count > 0)
                {
                    foreach (string key in mRoomPropertiesToUpdated[0].Keys)
                    {
                        if (!ht_updated_properties.ContainsKey(key))
                        {
                            ht_updated_properties.Add(key, null);
                        }
                        ht_updated_properties[key] = mRoomPropertiesToUpdated[0][key];
                    }

                    mRoomPropertiesToUpdated.RemoveAt(0);
                }

                PhotonNetwork.room.SetCustomProperties(ht_updated_properties);
            }
            mLastTimeRoomPropertyUpdated = Time.time;
        }
        public bool HasRoomProperty(string key)
        {
            return pRoomProperties.ContainsKey(key);
        }
        #endregion

        #region INetwork Misc
        public void SetPlayerName(string name)
        {
            PhotonNetwork.playerName = name;
        }
        public void FetchFriendsStatus(string[] friendsId)
        {
            PhotonNetwork.FindFriends(friendsId);
        }
        /// <summary>
        /// Adds any Photon player whose ID is not yet cached and returns the cache list itself. The
        /// result may include players no longer in playerList until their permanent disconnect
        /// removes them.
        /// </summary>
        public List<SelneRa.Networking.CGNetworkPlayer> GetNetworkPlayers()
        {
            List<PhotonPlayer> list = PhotonNetwork.playerList.ToList<PhotonPlayer>();

            foreach (PhotonPlayer p in list)
            {
                //If the new players join, we add to the list
                if (mNetworkPlayersCache.Find(x => x.ID == p.ID) == null)                
                    mNetworkPlayersCache.Add(CreateNewNetworkPlayer(p));
            }

            return mNetworkPlayersCache;
        }
        public void SendDataToOthers(string key, object value)
        {
            //Send to other devices
            Dictionary<string, object> data = new Dictionary<string, object>() { { key, value } };
            // Unbuffered and sent to others only, so players who join later never receive it.
            // Receivers pass the dictionary to subscribers through DataReceivedFromOther.
            photonView.RPC("DataReceivedFromOther", PhotonTargets.Others, data);
        }
        [PunRPC]
        public void DataReceivedFromOther(Dictionary<string, object> inData)
        {
            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.OnRecievingDataFromOthers, inData);
        }
        #endregion

        #region PhotonCallBacks
        public override void OnConnectedToMaster()
        {
            LogVital("Connected To Master as, name: " + PhotonNetwork.playerName + " id: " + PhotonNetwork.player.ID + " ");

            // With a remembered room the client tries to rejoin it, and OnJoinedRoom later hides
            // the retry popup. Otherwise it goes to the lobby and hides the popup now.
            if (!string.IsNullOrEmpty(mLastRoomName))
            {
                LogVital("Trying to rejoin last know room: " + mLastRoomName);

                PhotonNetwork.ReJoinRoom(mLastRoomName);
            }
            else
            {
                JoinLobby();
                ShowConnectionRetryPopUp(false);
            }
            mRetryAttempt = 0;

            // A single null argument binds to the params array itself, so subscribers get a null
            // cause array here rather than an empty one.
            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.ConnectedToServer, null);
        }
        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            LogVital("Failed To Connect To Photon");
            // The failed attempt has already been counted, so this retry moves toward the retry
            // limit.
            pLastDisconnectCause = cause; //to avoid disconnect event being overridden

            ConnectToServer();
        }
        public override void OnDisconnectedFromPhoton()
        {
            LogVital("Disconnected From Photon");

            pLastDisconnectCause = DisconnectCause.DisconnectByServerLogic; //Used to differentiate when a room is left otherwise.

            // The room keeps an inactive player only for PlayerTtl. Example: with 25000 ms and an
            // absence of 30 s the rejoin is cancelled, while after 10 s the reconnect still
            // rejoins.
            if (mLastOutOfFocus != DateTime.MinValue)
            {
                if ((DateTime.Now - mLastOutOfFocus).TotalMilliseconds >= pPlayerTtl)
                {
                    CancelRejoin();
                    mLastOutOfFocus = DateTime.MinValue;
                }
            }

            if (mIsRunning)
                ConnectToServer();
        }
        public override void OnJoinedLobby()
        {
            LogVital("Joined Lobby as, name: " + PhotonNetwork.playerName + " id: " + PhotonNetwork.player.ID + " ");

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.JoinedLobby);
        }
        public override void OnLeftLobby()
        {
            LogVital("Left Lobby");

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.LeftLobby);
        }
        public override void OnCreatedRoom()
        {
            LogVital("Successfully Created Room");

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.CreatedRoom);
        }
        public override void OnJoinedRoom()
        {
            // The start time is read for every room, so any room joined here must carry the room
            // start property written by this class.
            mJoinCount++;
            mLastRoomName = PhotonNetwork.room.Name;
            mRoomStartTime = (long)PhotonNetwork.room.CustomProperties[PHTN_PROPKEY_ROOMSTART];
            LogVital("Joined Room as, name: " + PhotonNetwork.playerName + " id: " + PhotonNetwork.player.ID + " \n\t\tRoom: " + PhotonNetwork.room.ToStringFull());

            // The first master records its own ID in the room property through the same path as a
            // later master switch.
            if (PhotonNetwork.isMasterClient)
                OnMasterClientSwitched(PhotonNetwork.player);

            mLocalPlayer = CreateNewNetworkPlayer(PhotonNetwork.player);

            // Starts polling player activity. OnLeftRoom stops it.
            mActivityMonitor = StartCoroutine(PlayerActivityMonitor(0.25f));

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.JoinedRoom);
            ShowConnectionRetryPopUp(false);
            mLastOutOfFocus = DateTime.MinValue;
        }
        public override void OnLeftRoom()
        {
            LogVital("Left Room");

            if (mActivityMonitor != null)
                StopCoroutine(mActivityMonitor);

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.LeftRoom);
        }
        public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
        {
            LogVital("Failed To Create Room");

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.JoinRoomFailed);
        }
        public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
        {
            LogError("Failed To Join Room, msg: " + (string)codeAndMsg[1]);
            // codeAndMsg holds the short error code and then the message.
            // JoinFailedFoundActiveJoiner is left alone: notifying, clearing the rejoin target and
            // going to the lobby happen only for other codes.
            short code = (short)codeAndMsg[0];
            if (code != ErrorCode.JoinFailedFoundActiveJoiner)
            {
                CallSubscribers(SelneRa.Networking.CGNetworkEventCode.JoinRoomFailed);

                // A pending rejoin that failed means the old room's players cannot be restored, so
                // PlayerManager is torn down.
                if (!string.IsNullOrEmpty(mLastRoomName))
                    SelneRa.Gameplay.PlayerManager.DeInit(); //Can't rejoin

                mLastRoomName = null;

                if (!PhotonNetwork.insideLobby)
                {
                    JoinLobby();
                }
            }
        }
        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            LogVital("Failed To Join Random Room");
            mLastRoomName = null;
            // No public room matched, so this client creates one with the saved options. The null
            // name lets the server assign one.
            PhotonNetwork.CreateRoom(null, mRoomOptionsTriedToJoin, TypedLobby.Default);
        }
        public override void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable updatedProperties)
        {
            // Every changed key is merged into the cache first, so reads outside the room later
            // still see the latest values.
            Dictionary<string, object> newProperties = HashtableToDictionary(updatedProperties);

            //Update cache
            foreach (string key in newProperties.Keys)
            {
                if (mCachedProperties.ContainsKey(key))
                {
                    mCachedProperties[key] = newProperties[key];
                }
                else
                {
                    mCachedProperties.Add(key, newProperties[key]);
                }
            }
            Dictionary<int, Dictionary<string, object>> playerProperties = new Dictionary<int, Dictionary<string, object>>();
            // A player key is the PDATA prefix, then a fixed-width player ID of
            // MAX_PLAYERS_STR_LENGTH characters, then the property name. If the width is 3,
            // "PDATA001Name" gives ID 1 and key "Name". The offsets assume the prefix starts the
            // key, and int.Parse throws if the ID part is not digits.
            int strLength = CGRoom.ROOMPROPKEY_PDATA.Length;
            int offset = strLength + Extensions.MAX_PLAYERS_STR_LENGTH;
            foreach (string key in newProperties.Keys)
            {
                //PDATA001Name
                if (key.Contains(CGRoom.ROOMPROPKEY_PDATA))
                {
                    int id = int.Parse(key.Substring(strLength, offset - strLength));
                    string propKey = key.Substring(offset);

                    if (!playerProperties.ContainsKey(id))
                    {
                        playerProperties.Add(id, new Dictionary<string, object>());
                    }
                    playerProperties[id].Add(propKey, newProperties[key]);
                }
            }

            //UpdateProperties
            foreach (SelneRa.Gameplay.Player p in SelneRa.Gameplay.PlayerManager.Players)
            {
                p.FCALLRoomPropertyUpdated(newProperties);

                if (playerProperties.ContainsKey(p.ID))
                {
                    p.FCALLPropertyUpdated(playerProperties[p.ID]);
                }
            }
        }
        /// <summary>
        /// Driven by PlayerActivityMonitor polling. Going inactive starts the out-of-focus
        /// simulation on the master, and coming back stops it there.
        /// </summary>
        public void OnPhotonPlayerActivityChanged(PhotonPlayer player)
        {
            if (player.IsInactive)
            {
                PlayerNotReachableViaPhoton(player.ID);
            }
            else
            {
                CGPhotonPlayer cgPlayer = CGPhotonPlayer.GetPlayerWithPhotonID(player.ID);
                if (cgPlayer != null && pIsMaster)
                    cgPlayer.StopOutOfFocusSimulation();
            }
        }
        /// <summary>
        /// Registers the new player in the cache unless that Photon ID is already present, then
        /// notifies subscribers.
        /// </summary>
        public override void OnPhotonPlayerConnected(PhotonPlayer player)
        {
            LogVital("Photon Player Connected: " + player);


            SelneRa.Networking.CGNetworkPlayer newPhotonPlayer = CreateNewNetworkPlayer(player);

            //If the new players join, we add to the list
            if (mNetworkPlayersCache.Find(x => x.ID == newPhotonPlayer.ID) == null)
                mNetworkPlayersCache.Add(CreateNewNetworkPlayer(player));

            CallSubscribers(SelneRa.Networking.CGNetworkEventCode.OtherPlayerConnected, player);
        }
        /// <summary>
        /// Remote departures notify subscribers and drop the player from the cache. A local
        /// departure resets the join count and start time so that a later join counts as a fresh
        /// one.
        /// </summary>
        protected virtual void OnPlayerDisconnectedPermanently(SelneRa.Gameplay.Player player)
        {
            if (!player.IsLocal)
            {
                LogVital("Player Disconnected Permanently: " + player);

                CallSubscribers(SelneRa.Networking.CGNetworkEventCode.OtherPlayerDisconnected, player);


                SelneRa.Networking.CGNetworkPlayer playerCache = mNetworkPlayersCache.Find(x => x.ID == player.ID);
                if (playerCache != null)
                {
                    mNetworkPlayersCache.Remove(playerCache);  //This syncs mNetworkPlayersCache and PlayerManager (So that we could use both interchangebly)
                }
            }
            else
            {
                mJoinCount = 0; //Allow re-join
                mRoomStartTime = -1; //this will be set by new room
            }
        }
        /// <summary>
        /// Acts only when this client is master. It records the old master's ID, publishes its own
        /// ID through the queued property, and treats the old master as unreachable. When the old
        /// ID matches no player, PlayerNotReachableViaPhoton only logs.
        /// </summary>
        public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            if (SelneRa.Networking.CGMultiplayerManager.pIsMaster)
            {
                mPrevMasterPhotonId = pMasterPhotonID;
                pMasterPhotonID = newMasterClient.ID;
                PlayerNotReachableViaPhoton(mPrevMasterPhotonId);
            }
        }
        #endregion

        /// <summary>
        /// Sums two factors, each with a floor of 1: half the resends since the last sample, and
        /// the round-trip time in seconds. Example: 300 ms gives 1 and 12 resends give 6, so 7
        /// means Poor (above 5, not above 7). Above 7 is Bad, above 9 VeryBad, and 5 or less Good.
        /// </summary>
        public SelneRa.Networking.CGMultiplayerManager.NetworkQuality GetNetworkQuality()
        {
            SelneRa.Networking.CGMultiplayerManager.NetworkQuality net_quality = SelneRa.Networking.CGMultiplayerManager.NetworkQuality.Good;
            float delta_factor = pRRCDelta * 0.5f;
            delta_factor = delta_factor < 1 ? 1 : delta_factor;
            float ping_factor = (PhotonNetwork.networkingPeer.RoundTripTime * 0.001f);
            ping_factor = ping_factor < 1 ? 1 : ping_factor;

            int factor = Mathf.FloorToInt(ping_factor + delta_factor);

            if (factor > 9)
                net_quality = SelneRa.Networking.CGMultiplayerManager.NetworkQuality.VeryBad;
            else if (factor > 7)
                net_quality = SelneRa.Networking.CGMultiplayerManager.NetworkQuality.Bad;
            else if (factor > 5)
                net_quality = SelneRa.Networking.CGMultiplayerManager.NetworkQuality.Poor;

            return net_quality;
        }
        public int GetPreviousMasterPhotonId()
        {
            return mPrevMasterPhotonId;
        }

        #region Private Stuff
        /// <summary>
        /// The buddy code serves as both the Photon user ID and the display name. The game version
        /// string is passed to ConnectUsingSettings, and clients with different versions are kept
        /// apart by Photon.
        /// </summary>
        private void ConnectToPhoton()
        {
            LogVital("Connecting to photon");
            string userId = UserData.pInstance.BuddyCode;
            PhotonNetwork.AuthValues = new AuthenticationValues(userId);
            PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.None;
            PhotonNetwork.playerName = userId;
            string version = GameDataConfig.GetString("PhotonVersion", "1.8.0");
            PhotonNetwork.ConnectUsingSettings(version);
        }
        /// <summary>
        /// Acts only when a rejoin is pending, and raises JoinRoomFailed so listeners treat the
        /// lost rejoin like a failed join.
        /// </summary>
        private void CancelRejoin()
        {
            LogVital("Last room name" + mLastRoomName);
            if (!string.IsNullOrEmpty(mLastRoomName))
            {
                LogVital("Cancelling rejoin" + mLastRoomName);
                mLastRoomName = null;
                CallSubscribers(SelneRa.Networking.CGNetworkEventCode.JoinRoomFailed);
            }
        }
        private void ForceAllToLeaveRoom()
        {
            // Buffered through the server, so clients that join or rejoin later also receive the
            // forced leave.
            FireRPC("RPCForceLeaveRoom", PhotonTargets.AllBufferedViaServer);
        }
        /// <summary>
        /// Only the master starts the out-of-focus simulation, passing the current room time. Other
        /// clients only log.
        /// </summary>
        private void PlayerNotReachableViaPhoton(int id)
        {
            //Only find for active players
            CGPhotonPlayer player = CGPhotonPlayer.GetPlayerWithPhotonID(id);
            string debug_text = player != null ? player.ToString() : "Player not in player manager, PHTN ID: " + id;

            LogVital("Player not reachable: " + debug_text);
            if (player != null && pIsMaster)
                player.StartOutOfFocusSimulation(pRoomTime);//Master keeps track of inactive players and update the room time as a property
        }
        /// <summary>
        /// Does nothing when no subscriber is set. The cause array is empty when no arguments are
        /// given.
        /// </summary>
        private void CallSubscribers(SelneRa.Networking.CGNetworkEventCode code, params object[] cause)
        {
            if (SelneRa.Networking.CGMultiplayerManager.OnNetworkEventCall != null)
                SelneRa.Networking.CGMultiplayerManager.OnNetworkEventCall(code, cause);
        }
        /// <summary>
        /// Stopping takes one last RRC sample so the delta restarts from the current count.
        /// Starting never creates a second sampling coroutine.
        /// </summary>
        private void RunNetworkQualityMonitor(bool run)
        {
            mRRCTrack = run;
            if (!mRRCTrack)
            {
                mPrevRRC = pCurrentRRC;
                if (mUpdateRRCCount != null)
                {
                    StopCoroutine(mUpdateRRCCount);
                    mUpdateRRCCount = null;
                }
            }
            else if (mUpdateRRCCount == null)
            {
                mUpdateRRCCount = StartCoroutine(UpdateRRCCountEvery(1.0f));
            }
        }
        private IEnumerator LogNetworkQuality(float sec)
        {
            Log("Starting Net Quality logging");
            WaitForSeconds wait = new WaitForSeconds(sec);
            while (true)
            {
                Log("Net Quality : " + GetNetworkQuality().ToString() + ", T: " + DateTime.Now.ToString());
                yield return wait;
            }
        }

        /// <summary>
        /// Showing is skipped entirely while the popup is disallowed. The transition panel is shown
        /// once per display, and the poor-network escalation is scheduled only if none is pending.
        /// Hiding always cancels the escalation, but clears the panel and cursor only if the popup
        /// was shown.
        /// </summary>
        private void ShowConnectionRetryPopUp(bool show)
        {
            if (show)
            {
                if (!canShowConnectionRetryPopUp) return;

                if (!istryingtoconnectpopdisplayed)
                {
                    GuiManager.ShowTransitionPanel(Localization.Get("dialog_photon_connection_retry_inprogress_message"), UiTransitionPanel.TextPriority.Overridable, true);

                    if (PoorNetworkDialog == null)
                    {
                        // Delay before the retry message escalates to the poor-network message, 5
                        // s by default.
                        float wait_next_msg = GameDataConfig.GetFloat("UIPoorInternetPopupDelay", 5);
                        PoorNetworkDialog = StartCoroutine(WaitAndShowPoorNetworkDialog(wait_next_msg));
                    }
                }
            }
            else
            {
                if (PoorNetworkDialog != null)
                {
                    StopCoroutine(PoorNetworkDialog);
                    PoorNetworkDialog = null;
                }

                if (istryingtoconnectpopdisplayed)
                {
                    Singleton<GuiManager>.Instance._TransitionPanel.Hide(true);
                    UiLoadingCursor.Show(false, true);
                }
            }
            istryingtoconnectpopdisplayed = show;
        }
        private void ShowConnectionLostPopUp(bool show)
        {
            // Any retry popup and its pending escalation are removed before the lost-connection
            // popup is shown.
            ShowConnectionRetryPopUp(false);
            if (show)
            {
                if (PoorNetworkDialog != null)
                    StopCoroutine(PoorNetworkDialog);
                PopupData data = new PopupData();
                data.showOk = true;
                data.title = "error_photon_connectivity_lost_title";
                data.message = "error_photon_connectivity_lost_message";

                Singleton<GuiManager>.Instance.popupPanel.ShowPanel(data, true);
                return;
            }
            else
            {
                if (isconnectionfailedpopdisplayed)
                {
                    Singleton<GuiManager>.Instance.popupPanel.Hide(true);
                }
            }
            isconnectionfailedpopdisplayed = show;
        }
        private SelneRa.Gameplay.Player GetPreviousMaster()
        {
            return CGPhotonPlayer.GetPlayerWithPhotonID(mPrevMasterPhotonId);
        }
        private List<FriendInfo> GetFriends()
        {
            // Returns an empty list until a friends lookup has filled PhotonNetwork.Friends.
            // pFriends copies the result into an array.
            if (PhotonNetwork.Friends == null)
                return new List<FriendInfo>();
            else
                return PhotonNetwork.Friends;
        }
        /// <summary>
        /// Creates a new wrapper on every call, so wrappers for the same Photon player are separate
        /// objects.
        /// </summary>
        private SelneRa.Networking.CGNetworkPlayer CreateNewNetworkPlayer(PhotonPlayer player)
        {
            return new SelneRa.Networking.CGPhotonNetworkPlayer
            {
                mPhotonPlayer = player
            };
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// After the delay, replaces the plain retry panel with the poor-network title and message.
        /// </summary>
        private IEnumerator WaitAndShowPoorNetworkDialog(float sec)
        {
            yield return new WaitForSeconds(sec);
            GuiManager.HideTransitionPanel();
            Singleton<GuiManager>.Instance._TransitionPanel.ShowTransition("dialog_photon_connection_retry_inprogress_message", UiTransitionPanel.TextPriority.Overridable, "dialog_photon_connection_poor_network_title", "dialog_photon_connection_poor_network_message", true);
        }
        /// <summary>
        /// Waits in real time, so time scaling does not delay reconnects. Clearing RetryConnection
        /// at the end lets the failure callbacks schedule the next attempt through ConnectToServer.
        /// </summary>
        private IEnumerator WaitAndTryToConnect(float sec, bool isSilent)
        {
            ShowConnectionRetryPopUp(!isSilent);

            yield return new WaitForSecondsRealtime(sec);
            mRetryAttempt++;
            LogVital(string.Format("Re-trying connect to photon, attempt no: {0} ", mRetryAttempt));
            ConnectToPhoton();
            RetryConnection = null;
        }
        /// <summary>
        /// Samples about once a second, so pRRCDelta covers at most about a second of resends.
        /// </summary>
        private IEnumerator UpdateRRCCountEvery(float sec)
        {
            while (mRRCTrack)
            {
                yield return new WaitForSeconds(sec);
                mPrevRRC = pCurrentRRC;
            }
        }
        /// <summary>
        /// Polls every 0.25 real seconds. A player seen for the first time is stored with the
        /// opposite of its state, so the first poll always reports that player's current state.
        /// Example: for an active player, true is stored and IsInactive is false, so the change
        /// handler runs and sees it active.
        /// </summary>
        private IEnumerator PlayerActivityMonitor(float sec)
        {
            WaitForSecondsRealtime wait = new WaitForSecondsRealtime(sec);
            Dictionary<int, bool> prevState = new Dictionary<int, bool>();

            while (true)
            {
                foreach (PhotonPlayer p in PhotonNetwork.playerList)
                {
                    if (!prevState.ContainsKey(p.ID))
                    {
                        prevState.Add(p.ID, !p.IsInactive);
                    }
                    if (p.IsInactive != prevState[p.ID])
                    {
                        prevState[p.ID] = p.IsInactive;
                        OnPhotonPlayerActivityChanged(p);
                    }
                }

                yield return wait;
            }
        }
        private IEnumerator WaitAndExitRoom()
        {
            #region Pre-destroy player
            /*  Disconnects the player immediately after leaving the room, so that there is no lag in removing the
             *  character, we don't wait for OnPlayerDisconnected or (room's E_LEAVE meessage), since we have already disconnect and in a new room.
             */
            CGPhotonPlayer local_player = CGPhotonPlayer.LocalPlayer;
            if (local_player != null)
            {
                local_player.DisconnectPermanently();
            }
            else
            {
                LogError("Local player has been destroyed pre-maturely");
            }
            #endregion

            // Gives the permanent disconnect above a moment to take effect before PlayerManager is
            // torn down and Photon leaves the room.
            yield return new WaitForSeconds(0.25f);

            SelneRa.Gameplay.PlayerManager.DeInit();

            PhotonNetwork.LeaveRoom();
        }
        #endregion

        /// <summary>
        /// Uses the view added in Init, so RPCs sent before Init have no view to send through.
        /// </summary>
        private void FireRPC(string methodName, PhotonTargets target, params object[] parameters)
        {
            mPhotonView.RPC(methodName, target, parameters);
        }

        #region Logging
        /// <summary>
        /// Receives CloseRoom's buffered broadcast and runs the normal leave path.
        /// </summary>
        [PunRPC]
        private void RPCForceLeaveRoom()
        {
            LeaveRoom();
        }
        /// <summary>
        /// Receives the universal logs, so every client writes the sender's line into its own log.
        /// </summary>
        [PunRPC]
        private void RPCVitalNetworkLog(string message, string prefix)
        {
            LogVital(message, prefix);
        }
        [PunRPC]
        private void RPCUniversalNetworkLog(string message, CGDebug.Mask mask, string prefix)
        {
            Log(message, mask, prefix);
        }

        /// <summary>
        /// Keys are converted with ToString, so two keys with the same text, such as 1 and "1",
        /// would make Add throw.
        /// </summary>
        private Dictionary<string, object> HashtableToDictionary(ExitGames.Client.Photon.Hashtable table)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (object key in table.Keys)
            {
                result.Add(key.ToString(), table[key]);
            }
            return result;
        }
        private ExitGames.Client.Photon.Hashtable DictionaryToHashtable(Dictionary<string, object> dictionary)
        {
            ExitGames.Client.Photon.Hashtable result = new ExitGames.Client.Photon.Hashtable();

            foreach (string key in dictionary.Keys)
            {
                result.Add(key, dictionary[key]);
            }
            return result;
        }
        private void DictionaryToHashtable(Dictionary<string, object> dictionary, ref ExitGames.Client.Photon.Hashtable hashtable)
        {
            foreach (string key in dictionary.Keys)
            {
                hashtable.Add(key, dictionary[key]);
            }
        }
        private ExitGames.Client.Photon.Hashtable GetUpdatedProperties(ExitGames.Client.Photon.Hashtable src, ExitGames.Client.Photon.Hashtable target)
        {
            ExitGames.Client.Photon.Hashtable up = new ExitGames.Client.Photon.Hashtable();
            foreach (object key in target.Keys)
            {
                if (!src.ContainsKey(key))
                {
                    up.Add(key, target[key]);
                    continue;
                }
                if (!object.Equals(src[key], target[key]))
                {
                    up.Add(key, target[key]);
                }
            }

            return up;
        }

        public void Log(string message, CGDebug.Mask mask = CGDebug.Mask.Networking, string prefix = "")
        {
            // An empty prefix falls back to the default network prefix.
            CGDebug.Log((string.IsNullOrEmpty(prefix) ? DefaultLogPrefix : prefix) + message, mask);
        }
        public void LogError(string message, string prefix = "")
        {
            CGDebug.LogError((string.IsNullOrEmpty(prefix) ? DefaultLogPrefix : prefix) + message, CGDebug.Mask.Networking);
        }
        /// <summary>
        /// Same as Log but always uses the Networking mask.
        /// </summary>
        public void LogVital(string message, string prefix = "")
        {
            CGDebug.Log((string.IsNullOrEmpty(prefix) ? DefaultLogPrefix : prefix) + message, CGDebug.Mask.Networking);
        }
        /// <summary>
        /// Sent to every client through a buffered RPC, so late joiners also replay earlier lines.
        /// Each line starts with the sender's room time and player.
        /// </summary>
        public void UniversalLog(string message, CGDebug.Mask mask = CGDebug.Mask.Networking, string prefix = "")
        {
            FireRPC("RPCUniversalNetworkLog", PhotonTargets.AllBufferedViaServer, PlayerMetaInfo + message, mask, prefix);
        }
        public void UniversalVitalLog(string message, string prefix = "")
        {
            FireRPC("RPCVitalNetworkLog", PhotonTargets.AllBufferedViaServer, PlayerMetaInfo + message, prefix);
        }
        public void MasterLog(string message, string prefix = "")
        {
            // Sent only from the master client, and otherwise dropped.
            if (PhotonNetwork.isMasterClient) { UniversalVitalLog("[*Master Log] " + message, prefix); }
        }
        private string PlayerMetaInfo
        {
            get
            {
                // Falls back to the raw Photon player when no local CGPhotonPlayer exists yet.
                return "UNIV LOG :: UTC - " + pRoomTime + ", Player: " +
                    (CGPhotonPlayer.LocalPlayer != null ? CGPhotonPlayer.LocalPlayer.ToString() : ("(LOC_CG_PLAYER_NOT_FOUND) Photon Player ref: " + PhotonNetwork.player)) +
                    " : ";
            }
        }
        #endregion
    }
}
