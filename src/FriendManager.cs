using System;
using System.Collections.Generic;
using JsonFx.Json;
using SelneRa;
using SelneRa.Facebook;
using UnityEngine;

/// <summary>
/// The player's friends: the backend's buddies, the signed-in user's friends who play, and the buddies added on
/// this device (kept in PlayerPrefs). Refresh (when the friends screen opens) reads the buddies and the buddy
/// requests waiting at the backend; a request not shown before shows the request toast (a copy of
/// _FriendRequestToast). Tells its listeners when the list changes, and whether toasts
/// may show now.
/// </summary>
public class FriendManager : MonoBehaviour
{
	private const string mGuestFriendsKey = "GuestFriends";

	public UiFriendRequestNotification _FriendRequestToast;

	public static event Action OnFriendStatusChangedEvent;
	public event Action<bool> OnCanShowNotificationStatusChanged;

	private static FriendManager mInstance;
	private static bool mCanShowNotification = true;
	private readonly List<CGPlayerInfo> mFriends = new List<CGPlayerInfo>();
	private readonly List<CGPlayerInfo> mListedFriends = new List<CGPlayerInfo>();
	private readonly HashSet<string> mShownRequests = new HashSet<string>();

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

	/// <summary>Reads the backend's buddies and requests, and the signed-in user's friends (those who play and those to invite).</summary>
	public void Refresh()
	{
		WSBuddySystem.GetBuddies(OnBuddies);
		WSBuddySystem.GetBuddyRequests(OnBuddyRequests);
		if (FacebookManager.pIsLoggedIn)
		{
			FacebookManager.Instance.GetFriends(success => LoadGuestFriends());
			FacebookManager.Instance.GetInvitableFriends();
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
