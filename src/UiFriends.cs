/*
 * Builds the friends list from FriendManager's friends and, when logged in to Facebook, invitable
 * Facebook friends, and hands the rows to UiFriendsMenu to display. Facebook login and invite
 * flows add handlers to FacebookManager that remove themselves when they fire, then rebuild the
 * list or update the empty state. Done ends edit mode, saves user data and notifies the challenges
 * screen.
 */
using System;
using System.Collections.Generic;
using SelneRa;
using SelneRa.Facebook;
using UnityEngine;

public class UiFriends : MonoBehaviour
{
	public UIGrid _Grid;
	public UiFriendsMenu _FriendsMenu;
	public GameObject _NoFriends;
	public GameObject _FBConnectButton;

	private void Start()
	{
		AddFriends();
		HandleNoFriends();
	}

	private void HandleNoFriends()
	{
		_NoFriends.SetActive(FriendManager.pInstance.pFriends.Count == 0);
		// activeInHierarchy also needs every parent to be active, so the connect button stays off
		// while friends exist or while a parent of _NoFriends is hidden.
		_FBConnectButton.SetActive(_NoFriends.activeInHierarchy && !FacebookManager.pIsLoggedIn);
	}

	public void OnClickEdit()
	{
		_FriendsMenu.OnClickEdit(true);
	}

	public void OnClickDone()
	{
		_FriendsMenu.OnClickEdit(false);
		// Saving happens once when editing ends, and only then is the challenges screen told that
		// friend statuses may have changed.
		UserData.Save();
		GuiSingleton<UiPlayWithFriends>.Instance._ChallengesUI.FriendStatusChanged();
	}

	public void OnClickAddFriends()
	{
		UiAddFriends.ShowUi();
	}

	public void OnClickInvite()
	{
		// Added before sending so the result is caught; OnInviteFriendsEvent removes it on the
		// first result it receives.
		FacebookManager.Instance.OnSendAppInvites += OnInviteFriendsEvent;
		FacebookManager.Instance.SendAppInviteToFriends();
	}

	private void OnInviteFriendsEvent(bool success)
	{
		FacebookManager.Instance.OnSendAppInvites -= OnInviteFriendsEvent;
		if (success)
		{
			NotificationPanel.ShowUI(Localization.Get("invite_friends_success"));
		}
	}

	public void HandleOnFacebookPressed()
	{
		if (!ConnectivityMonitor.pIsInternetAvailable)
		{
			GuiManager.ShowNoInternetPopUp(null, true, true);
		}
		else
		{
			UiLoadingCursor.Show(true, true);
			// Both handlers are added before Login so a callback raised during the login call is
			// not missed. Each one removes itself when it fires; a failed login also removes the
			// friends one, as no friends are fetched then.
			FacebookManager.Instance.OnGetFriends += OnGetFriendsEvent;
			FacebookManager.Instance.OnLogin += LoginResult;
			FacebookManager.Instance.Login(null);
		}
	}

	private void OnGetFriendsEvent(bool status)
	{
		FacebookManager.Instance.OnGetFriends -= OnGetFriendsEvent;
		HandleNoFriends();
	}

	private void LoginResult(bool result)
	{
		FacebookManager.Instance.OnLogin -= LoginResult;
		// Uses the manager's login state rather than the callback flag; on success the list is
		// rebuilt so invitable Facebook friends appear.
		if (FacebookManager.pIsLoggedIn)
		{
			HandleNoFriends();
			AddFriends();
			Singleton<Mannequin>.Instance.LoadOutfitDataFromDatabase();
			GuiManager.ShowConnectedToFBMessage();
		}
		else
		{
			FacebookManager.Instance.OnGetFriends -= OnGetFriendsEvent;
			Singleton<GuiManager>.Instance.popupPanel.ShowPanel(Localization.Get("fb_conn_failed"), string.Empty, null, string.Empty, null, false, false, true, null, false, Localization.Get("tournament_title_info"));
		}
		UiLoadingCursor.Show(false, true);
	}

	/// <summary>
	/// Builds rows in a fixed order and passes them to the menu. Example: sorted friends A, B
	/// (blocked), C and two invitable users give rows A, C, B, then one row with both fields null,
	/// then the two users.
	/// </summary>
	public void AddFriends()
	{
		FriendManager.pInstance.pFriends.Sort();
		var friendRows = new List<ChallengeFriendsData>();
		for (int i = 0; i < FriendManager.pInstance.pFriends.Count; i++)
		{
			if (FriendManager.pInstance.pFriends[i].pIsBlocked)
			{
				continue;
			}
			ChallengeFriendsData friendData = new ChallengeFriendsData();
			friendData._PlayerInfo = FriendManager.pInstance.pFriends[i];
			friendData._FBUser = null;
			friendRows.Add(friendData);
		}
		for (int i = 0; i < FriendManager.pInstance.pFriends.Count; i++)
		{
			if (FriendManager.pInstance.pFriends[i].pIsBlocked)
			{
				ChallengeFriendsData friendData = new ChallengeFriendsData();
				friendData._PlayerInfo = FriendManager.pInstance.pFriends[i];
				friendData._FBUser = null;
				friendRows.Add(friendData);
			}
		}
		if (FacebookManager.pIsLoggedIn)
		{
			if (FacebookManager.Instance.InvitableFriends.Count > 0)
			{
				ChallengeFriendsData friendData = new ChallengeFriendsData();
				friendData._FBUser = null;
				friendData._PlayerInfo = null;
				friendRows.Add(friendData);
			}
			// Shuffles the manager's list in place, so invite order changes on each rebuild.
			Utilities.ShuffleList(FacebookManager.Instance.InvitableFriends);
			for (int i = 0; i < FacebookManager.Instance.InvitableFriends.Count; i++)
			{
				ChallengeFriendsData friendData = new ChallengeFriendsData();
				friendData._FBUser = FacebookManager.Instance.InvitableFriends[i];
				friendData._PlayerInfo = null;
				friendRows.Add(friendData);
			}
		}
		// With no rows the menu keeps its previous items, and _NoFriends keeps the state
		// HandleNoFriends gave it.
		if (_FriendsMenu != null && friendRows.Count > 0)
		{
			_FriendsMenu.PopulateItems(friendRows);
			_NoFriends.SetActive(false);
		}
		_Grid.DelayedReposition();
	}

	private void OnEnable()
	{
		FriendManager.pInstance.Refresh();
	}

	private void OnDisable()
	{
	}
}
