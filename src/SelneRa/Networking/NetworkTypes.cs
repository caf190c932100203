/*
 * Declares the networking layer: an event code enum, the manager contract for connecting, lobbies,
 * rooms, room properties, players, friends and logging, a callback contract, and a delegate for
 * event notifications. A listener can receive events through one generic method that takes a code
 * plus arguments, or through per-event methods. The delegate has the same code-plus-params shape
 * as that generic method.
 */
namespace SelneRa.Networking
{
	/// <summary>
	/// Codes run from 0 through 12. Codes 0 through 11 each have a similarly named per-event method
	/// in INetworkManagerCallbacks, while OnRecievingDataFromOthers has none there.
	/// </summary>
	public enum CGNetworkEventCode
	{
		InitComplete = 0,
		InitFailed = 1,
		ConnectedToServer = 2,
		ConnectionLost = 3,
		JoinedLobby = 4,
		LeftLobby = 5,
		CreatedRoom = 6,
		JoinedRoom = 7,
		JoinRoomFailed = 8,
		LeftRoom = 9,
		OtherPlayerConnected = 10,
		OtherPlayerDisconnected = 11,
		OnRecievingDataFromOthers = 12,
	}

	public interface INetworkManager
	{
		bool pIsRunning { get; }
		bool pIsConnected { get; }
		bool pIsInLobby { get; }
		bool pIsInRoom { get; }
		bool pWasRejoined { get; }
		bool pIsMaster { get; }
		int pMasterID { get; }
		int pPlayerTtl { get; }
		int pRoomTtl { get; }
		int pPlayersInRoom { get; }
		int pMaxPlayersInCurrentRoom { get; }
		double pServerTicks { get; }
		string pConnectionState { get; }
		System.DateTime pRoomTime { get; }
		FriendInfo[] pFriends { get; }
		void Init(bool connectToServerOnInit);
		void DeInit();
		void ReInit();
		void ConnectToServer();
		void DisconnectFromServer();
		void JoinLobby(string name = null);
		void LeaveLobby();
		void CreatePrivateRoom(string roomName, System.Collections.Generic.Dictionary<string, object> inCustomProperties, string[] expectedUserIds, int Ttl);
		void JoinPrivateRoom(string roomname);
		/// <summary>
		/// With only properties passed, the defaults give a two-player room that is open and
		/// visible.
		/// </summary>
		void JoinOrCreateRoom(System.Collections.Generic.Dictionary<string, object> inCustomProperties, int inMaxPlayers = 2, bool isOpen = true, bool isVisible = true);
		void LeaveRoom();
		void CloseRoom();
		void SendDataToOthers(string key, object values);
		bool HasRoomProperty(string key);
		T GetRoomProperty<T>(string key, T defaultvalue);
		void SetRoomProperty(string key, object values);
		/// <summary>
		/// Overloads set either one key and value or a whole batch of properties.
		/// </summary>
		void SetRoomProperty(System.Collections.Generic.Dictionary<string, object> properties);
		CGMultiplayerManager.NetworkQuality GetNetworkQuality();
		void SetPlayerName(string name);
		void FetchFriendsStatus(string[] friendsId);
		CGNetworkPlayer LocalPlayer { get; }
		System.Collections.Generic.List<CGNetworkPlayer> GetNetworkPlayers();
		void UniversalLog(string message, CGDebug.Mask mask, string prefix = "");
		void UniversalVitalLog(string message, string prefix = "");
		void MasterLog(string message, string prefix = "");
	}

	public interface INetworkManagerCallbacks
	{
		/// <summary>
		/// Receives any event as a code with a params payload, the same shape as the
		/// NetworkEventCallback delegate.
		/// </summary>
		void OnNetworkEventCallback(CGNetworkEventCode inEvent, params object[] eventData);
		void OnInitComplete();
		void OnInitFailed();
		void OnConnectedToServer();
		void OnConnectionLost(object[] causeData);
		void OnJoiningLobby();
		void OnLeavingLobby();
		void OnCreatingRoom();
		void OnJoiningRoom();
		void OnJoinRoomfailed();
		void OnLeavingRoom();
		void OnOtherPlayerConnected(object newPlayer);
		void OnOtherPlayerDisconnected(object playerDisconnected);
	}

	public delegate void NetworkEventCallback(CGNetworkEventCode inEventCode, params object[] eventObjects);
}
