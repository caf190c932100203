using System;
using System.Collections.Generic;
using JsonFx.Json;
using SelneRa;
using SelneRa.Facebook;
using SelneRa.Networking;
using UnityEngine;

/// <summary>
/// The player's friends: the backend's buddies, the signed-in user's friends who play, and the buddies added on
/// this device (kept in PlayerPrefs). Refresh (at start, on sign-in and when the friends screen opens) reads the
/// buddies and the buddy requests waiting at the backend, and asks Photon which friends are online (a friend's
/// buddy code is its Photon user id); a request not shown before shows the request toast (a copy of
/// _FriendRequestToast), a friend come online the friend-online toast (_FriendOnlineToast) while toasts may show; in
/// Photon's lobby, a friend's challenge room for this player shows the challenge toast (_FriendChallengeToast).
/// Tells its listeners when the list or a friend's online state changes, and whether toasts may show now.
/// </summary>
public class FriendManager : MonoBehaviour
{
	private const string mGuestFriendsKey = "GuestFriends";

	public UiFriendRequestNotification _FriendRequestToast;
	public UiFriendOnlineNotification _FriendOnlineToast;
	public UiFriendChallengeNotification _FriendChallengeToast;

	public static event Action OnFriendStatusChangedEvent;
	public event Action<bool> OnCanShowNotificationStatusChanged;

	private static FriendManager mInstance;
	private static bool mCanShowNotification = true;
	private readonly List<CGPlayerInfo> mFriends = new List<CGPlayerInfo>();
	private readonly List<CGPlayerInfo> mListedFriends = new List<CGPlayerInfo>();
	private readonly HashSet<string> mShownRequests = new HashSet<string>();
	private readonly HashSet<string> mShownChallenges = new HashSet<string>();
	private HashSet<string> mOnline = new HashSet<string>();
	private bool mLookingUp;

	public static FriendManager pInstance
	{
		get { return mInstance; }
	}

	public List<CGPlayerInfo> pFriends
	{
		get { return mFriends; }
	}

	/// <summary>The buddy requests waiting at the backend, as last read.</summary>
	public List<CGPlayerInfo> pBuddyRequests { get; private set; } = new List<CGPlayerInfo>();

	public int pOnlineFriends
	{
		get { return mFriends.FindAll(friend => friend._IsOnline).Count; }
	}

	public static bool pCanShowNotification
	{
		get { return mCanShowNotification; }
		set
		{
			if (mCanShowNotification != value)
			{
				mCanShowNotification = value;
				if (mInstance != null && mInstance.OnCanShowNotificationStatusChanged != null)
				{
					mInstance.OnCanShowNotificationStatusChanged(value);
				}
			}
		}
	}

	private void Awake()
	{
		mInstance = this;
		LoadGuestFriends();
	}

	private void Start()
	{
		Refresh();
		if (FacebookManager.Instance != null)
		{
			FacebookManager.Instance.OnLogin += signedIn => Refresh();
		}
	}

	public static bool IsFriendByBuddyCode(string inBuddyCode)
	{
		return mInstance.mFriends.Exists(friend => friend._BuddyCode == inBuddyCode);
	}

	/// <summary>Adds a friend on this device.</summary>
	public static void AddFriend(string inUUID, string inBuddyCode, string inName)
	{
		List<CGPlayerInfo> saved = LoadSaved();
		saved.Add(new CGPlayerInfo { _UUID = inUUID, _BuddyCode = inBuddyCode, _Name = inName, _IsGuest = Utilities.IsGuestUser(inUUID), _LastCheckinTime = ServerTime.pCurrentTime });
		PlayerPrefs.SetString(mGuestFriendsKey, JsonWriter.Serialize(saved.ToArray()));
		PlayerPrefs.Save();
		LoadGuestFriends();
	}

	/// <summary>Reads the friends added on this device again, after those the backend and Facebook list.</summary>
	public static void LoadGuestFriends()
	{
		if (mInstance == null)
		{
			return;
		}
		mInstance.mFriends.Clear();
		mInstance.mFriends.AddRange(mInstance.mListedFriends);
		if (FacebookManager.pIsLoggedIn)
		{
			foreach (User user in FacebookManager.Instance.GameFriends)
			{
				// A Facebook friend is known by its id, which stands for its buddy code too.
				mInstance.mFriends.Add(new CGPlayerInfo { _UUID = user.ID, _BuddyCode = user.ID, _Name = user.FirstName, _IsGuest = false });
			}
		}
		mInstance.mFriends.AddRange(LoadSaved());
		mInstance.FriendStatusChanged();
	}

	/// <summary>Sets each friend's online state as Photon last answered, and tells the listeners.</summary>
	private void FriendStatusChanged()
	{
		mFriends.ForEach(friend => friend._IsOnline = mOnline.Contains(friend._BuddyCode));
		if (OnFriendStatusChangedEvent != null)
		{
			OnFriendStatusChangedEvent();
		}
	}

	private static List<CGPlayerInfo> LoadSaved()
	{
		string json = PlayerPrefs.GetString(mGuestFriendsKey, null);
		return string.IsNullOrEmpty(json) ? new List<CGPlayerInfo>() : new List<CGPlayerInfo>(JsonReader.Deserialize<CGPlayerInfo[]>(json));
	}

	/// <summary>Reads the backend's buddies and requests, and the signed-in user's friends (those who play and those to
	/// invite); asks which friends are online.</summary>
	public void Refresh()
	{
		WSBuddySystem.GetBuddies(OnBuddies);
		WSBuddySystem.GetBuddyRequests(OnBuddyRequests);
		if (FacebookManager.pIsLoggedIn)
		{
			FacebookManager.Instance.GetFriends(success => LoadGuestFriends());
			FacebookManager.Instance.GetInvitableFriends();
		}
		FetchFriendsStatus();
	}

	/// <summary>Asks Photon which friends are online: at once when connected, else once the network, started for the
	/// look-up when it is not running, has connected (it stops again after the answer).</summary>
	private void FetchFriendsStatus()
	{
		if (CGMultiplayerManager.pIsConnected)
		{
			CGMultiplayerManager.FetchFriendsStatus(mFriends.ConvertAll(friend => friend._BuddyCode).ToArray());
		}
		else if (!CGMultiplayerManager.pIsRunning)
		{
			mLookingUp = true;
			CGMultiplayerManager.Init(true, OnNetworkEvent);
		}
	}

	private void OnNetworkEvent(CGNetworkEventCode inEvent, params object[] inData)
	{
		if (inEvent == CGNetworkEventCode.ConnectedToServer)
		{
			FetchFriendsStatus();
		}
	}

	/// <summary>Photon's answer: sets the friends' online state and shows the friend-online toast for those come online
	/// since the last answer.</summary>
	private void OnUpdatedFriendList()
	{
		HashSet<string> before = mOnline;
		mOnline = new HashSet<string>(PhotonNetwork.Friends.FindAll(info => info.IsOnline).ConvertAll(info => info.UserId));
		FriendStatusChanged();
		List<CGPlayerInfo> cameOnline = mFriends.FindAll(friend => friend._IsOnline && !before.Contains(friend._BuddyCode));
		if (cameOnline.Count > 0 && pCanShowNotification)
		{
			UiFriendOnlineNotification toast = Instantiate(_FriendOnlineToast, _FriendOnlineToast.transform.parent);
			toast.Init(new Notification { _Type = NotificationType.ONLINE_FRIENDS, _Players = cameOnline });
			toast.gameObject.SetActive(true);
		}
		if (mLookingUp)
		{
			mLookingUp = false;
			CGMultiplayerManager.DeInit(OnNetworkEvent);
		}
	}

	/// <summary>The lobby's rooms: an open room a friend opened for this player, named "friend's user id;this player's
	/// user id;Photon time", shows the challenge toast once, while toasts may show.</summary>
	private void OnReceivedRoomListUpdate()
	{
		foreach (RoomInfo room in PhotonNetwork.GetRoomList())
		{
			string[] fields = room.Name.Split(';');
			CGPlayerInfo friend = fields.Length > 2 && fields[1] == UserData.pInstance.BuddyCode ? mFriends.Find(f => f._BuddyCode == fields[0]) : null;
			if (friend != null && room.IsOpen && pCanShowNotification && mShownChallenges.Add(room.Name))
			{
				UiFriendChallengeNotification toast = Instantiate(_FriendChallengeToast, _FriendChallengeToast.transform.parent);
				toast.UpdateNotifyData(new Notification { _Type = NotificationType.ONLINE_CHALLENGE, _Players = new List<CGPlayerInfo> { friend }, _Arena = CGMatchArenaSettings.GetArena(room), _RoomToJoin = room });
				toast.gameObject.SetActive(true);
			}
		}
	}

	private void OnBuddies(WebServiceEvent inEvent, string inData, object inUserData)
	{
		if (inEvent == WebServiceEvent.COMPLETE)
		{
			mListedFriends.Clear();
			mListedFriends.AddRange(JsonReader.Deserialize<CGPlayerInfo[]>(inData));
			LoadGuestFriends();
		}
	}

	/// <summary>Keeps the requests (listeners hear of them) and shows the request toast for those not shown before.</summary>
	private void OnBuddyRequests(WebServiceEvent inEvent, string inData, object inUserData)
	{
		if (inEvent != WebServiceEvent.COMPLETE)
		{
			return;
		}
		pBuddyRequests = new List<CGPlayerInfo>(JsonReader.Deserialize<CGPlayerInfo[]>(inData));
		if (OnFriendStatusChangedEvent != null)
		{
			OnFriendStatusChangedEvent();
		}
		List<CGPlayerInfo> requests = pBuddyRequests.FindAll(request => mShownRequests.Add(request._BuddyCode));
		if (requests.Count > 0)
		{
			UiFriendRequestNotification toast = Instantiate(_FriendRequestToast, _FriendRequestToast.transform.parent);
			toast.Init(new Notification { _Type = NotificationType.FRIEND_REQUEST, _Players = requests });
			toast.OnUpdateFriendRequest += player => Refresh();
			toast.gameObject.SetActive(true);
		}
	}
}
