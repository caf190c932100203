using System;
using System.Collections.Generic;
using JsonFx.Json;
using SelneRa;
using UnityEngine;

/// <summary>
/// The player's friends: the buddies added on this device (kept in PlayerPrefs) and those the backend lists.
/// Tells its listeners when the list or a friend's status changes, and whether toasts may show now.
/// </summary>
public class FriendManager : MonoBehaviour
{
	private const string mGuestFriendsKey = "GuestFriends";

	public static event Action OnFriendStatusChangedEvent;
	public event Action<bool> OnCanShowNotificationStatusChanged;

	private static FriendManager mInstance;
	private static bool mCanShowNotification = true;
	private readonly List<CGPlayerInfo> mFriends = new List<CGPlayerInfo>();
	private readonly List<CGPlayerInfo> mListedFriends = new List<CGPlayerInfo>();

	public static FriendManager pInstance
	{
		get { return mInstance; }
	}

	public List<CGPlayerInfo> pFriends
	{
		get { return mFriends; }
	}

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

	/// <summary>Reads the friends added on this device again, after those the backend lists.</summary>
	public static void LoadGuestFriends()
	{
		if (mInstance == null)
		{
			return;
		}
		mInstance.mFriends.Clear();
		mInstance.mFriends.AddRange(mInstance.mListedFriends);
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

	public void Refresh()
	{
	}
}
