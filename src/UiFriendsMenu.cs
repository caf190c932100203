/*
 * Shows friend rows as a recycled list of widgets from a CGUIMenu template. PopulateItems stores
 * the rows and creates only a limited number of widgets, and SetNextItemInMenu binds a reused
 * widget to the row at its index. A static FriendManager event, added in Start and removed in
 * OnDestroy, refreshes matching friend items and the online notification.
 */
using System;
using System.Collections.Generic;
using SelneRa;
using SelneRa.Facebook;
using UnityEngine;

public class UiFriendsMenu : CGUIMenu
{
	public UiFriends _FriendsUI;
	public GameObject _FriendsNotification;
	/// <summary>
	/// Rows from the last non-null PopulateItems call; widget indices index into this list.
	/// </summary>
	private List<ChallengeFriendsData> mFriendsData;
	private bool mIsEditing;

	private void Start()
	{
		UpdateNotification();
		FriendManager.OnFriendStatusChangedEvent += OnFriendListUpdated;
	}

	private void UpdateNotification()
	{
		if (_FriendsNotification != null)
		{
			_FriendsNotification.SetActive(FriendManager.pInstance.pOnlineFriends > 0);
		}
	}

	private void OnDestroy()
	{
		// Removing the handler stops the static event from holding and calling into this destroyed
		// menu.
		FriendManager.OnFriendStatusChangedEvent -= OnFriendListUpdated;
		FriendManager.LoadGuestFriends();
	}

	private void OnFriendListUpdated()
	{
		UpdateNotification();
		// Friends are matched to child widgets by _BuddyCode, and a matching item is
		// re-initialised with index 0 rather than its row index.
		for (int i = 0; i < FriendManager.pInstance.pFriends.Count; i++)
		{
			if (mChildWidgets != null && mChildWidgets.Count > 0)
			{
				foreach (CGWidget widget in mChildWidgets)
				{
					UiFriendItem item = widget.GetComponent<UiFriendItem>();
					if (item != null && item.pFriendInfo != null && item.pFriendInfo._BuddyCode == FriendManager.pInstance.pFriends[i]._BuddyCode)
					{
						item.Init(FriendManager.pInstance.pFriends[i], 0);
					}
				}
			}
		}
	}

	public void OnClickEdit(bool inEdit)
	{
		// Stored so items created or rebound later get the current mode as well.
		mIsEditing = inEdit;
		for (int i = 0; i < FriendManager.pInstance.pFriends.Count; i++)
		{
			if (mChildWidgets != null && mChildWidgets.Count > 0)
			{
				foreach (CGWidget widget in mChildWidgets)
				{
					UiFriendItem item = widget.GetComponent<UiFriendItem>();
					if (item != null && item.pFriendInfo != null && item.pFriendInfo._BuddyCode == FriendManager.pInstance.pFriends[i]._BuddyCode)
					{
						item.EnableEditMode(inEdit);
					}
				}
			}
		}
	}

	public void PopulateItems(List<ChallengeFriendsData> inData)
	{
		if (inData != null)
		{
			mFriendsData = inData;
			mMaxItems = mFriendsData.Count;
		}
		ClearMenu();
		// With mItemsInMenu 8, _BufferItemsCount 2 and 30 rows, 10 widgets are created; with 5
		// rows, only 5 are.
		for (int itemIndex = 0; itemIndex < mItemsInMenu + _BufferItemsCount; itemIndex++)
		{
			if (mFriendsData.Count > itemIndex)
			{
				GameObject go = AddTemplateWidget();
				ChallengeFriendsData friendData = mFriendsData[itemIndex];
				// Player info is checked before the FB user here, and a row with neither becomes
				// an empty friend item.
				if (friendData._PlayerInfo != null)
				{
					UiFriendItem friendItem = go.GetComponent<UiFriendItem>();
					friendItem.Init(friendData._PlayerInfo, itemIndex);
					friendItem.EnableEditMode(mIsEditing);
				}
				else if (friendData._FBUser != null)
				{
					UiInvitableFriendItem invitableItem = go.GetComponent<UiInvitableFriendItem>();
					invitableItem.Init(friendData._FBUser, _Grid, itemIndex);
					// Clearing first leaves a reused item with one handler, so one invite
					// completion rebuilds the list once.
					invitableItem.OnInviteComplete = null;
					invitableItem.OnInviteComplete += HandleOnInviteComplete;
				}
				else
				{
					UiFriendItem friendItem = go.GetComponent<UiFriendItem>();
					friendItem.Init(null, itemIndex);
				}
				CGWidget widget = go.GetComponent<CGWidget>();
				if (widget != null)
				{
					widget.SetIndex(itemIndex);
				}
				go.SetActive(true);
			}
		}
		_Grid.Reposition();
	}

	private void HandleOnInviteComplete()
	{
		if (_FriendsUI != null)
		{
			_FriendsUI.AddFriends();
		}
	}

	private void HandleOnReposition()
	{
		_Grid.Reposition();
		_ScrollView.ResetPosition();
	}

	protected override void SetNextItemInMenu(CGWidget inWidget)
	{
		base.SetNextItemInMenu(inWidget);
		if (inWidget != null)
		{
			try
			{
				// Widgets whose index has no row are skipped, e.g. index 12 when there are 10
				// rows.
				if (mFriendsData != null && mFriendsData.Count > inWidget.GetIndex() && inWidget.GetIndex() >= 0)
				{
					ChallengeFriendsData friendData = mFriendsData[inWidget.GetIndex()];
					UiFriendItem friendItem = inWidget.gameObject.GetComponent<UiFriendItem>();
					if (friendItem != null)
					{
						friendItem.Reset();
					}
					else
					{
						Debug.LogError("UIFriendsItem not found");
					}
					UiInvitableFriendItem invitableItem = inWidget.gameObject.GetComponent<UiInvitableFriendItem>();
					if (invitableItem != null)
					{
						invitableItem.Reset();
					}
					else
					{
						Debug.LogError("UIInvitableFriendsItem not found");
					}
					// An FB user counts only with a non-empty ID and wins over player info here;
					// both components were reset above before one is initialised.
					if (friendData._FBUser != null && !string.IsNullOrEmpty(friendData._FBUser.ID))
					{
						if (invitableItem != null)
						{
							invitableItem.Init(friendData._FBUser, _Grid, inWidget.GetIndex());
							invitableItem.OnInviteComplete = null;
							invitableItem.OnInviteComplete += HandleOnInviteComplete;
						}
					}
					else if (friendData._PlayerInfo != null)
					{
						if (friendItem != null)
						{
							friendItem.Init(friendData._PlayerInfo, inWidget.GetIndex());
							friendItem.EnableEditMode(mIsEditing);
						}
					}
					else if (friendItem != null)
					{
						friendItem.Init(null, inWidget.GetIndex());
					}
				}
			}
			catch (Exception e)
			{
				// The exception is logged with the widget index and not rethrown, so rebinding of
				// later widgets continues.
				Debug.LogError(e.Message + " : " + inWidget.GetIndex());
			}
		}
	}
}
