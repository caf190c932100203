/*
 * Builds the friend panel for sending and requesting gifts. On Start it sorts the friend manager's
 * shared list in place, copies the non-blocked friends into mRequestableFriends, and shows either
 * the with-friends or no-friends group. It then gives that list to the menu and caches animations.
 * Show activates the active group before the base show; Hide deactivates it after.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SelneRa;

public class GiftsSendAndRequest : GuiPanel
{
	public GameObject _ActiveGroup;
	public GameObject _Template;
	public GameObject _WithFriendsGroup;
	public GameObject _NoFriendsGroup;
	public GiftsSendAndRequestMenu _Menu;
	public UICheckbox _SelectAll;

	[HideInInspector]
	public List<CGPlayerInfo> mRequestableFriends = new List<CGPlayerInfo>();

	private void Start()
	{
		AddFriends();
	}

	public override void Show (bool animate = true)
	{
		_ActiveGroup.SetActive(true);
		base.Show(animate);
	}

	public override void Hide (bool animate = true)
	{
		base.Hide(animate);
		_ActiveGroup.SetActive(false);
	}

	private void AddFriends()
	{
		FriendManager.pInstance.pFriends.Sort();
		mRequestableFriends.Clear();
		for(int i = 0; i < FriendManager.pInstance.pFriends.Count; i++)
		{		
			if(FriendManager.pInstance.pFriends[i].pIsBlocked)
			{
				continue;
			}
			mRequestableFriends.Add(FriendManager.pInstance.pFriends[i]);
		}

		// This is true only when the manager has no friends at all, so if every friend is blocked
		// the with-friends group still shows, with an empty menu.
		bool noFriends = FriendManager.pInstance.pFriends.Count == 0 && mRequestableFriends.Count == 0;
		_WithFriendsGroup.SetActive(!noFriends);
		_NoFriendsGroup.SetActive(noFriends);
		
		_Menu.PopulateItems(mRequestableFriends);
		CacheAnims();
	}
}
