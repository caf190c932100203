using System;
using SelneRa.Facebook;
using SelneRa.UI;
using UnityEngine;

/// <summary>
/// A friends-list row for a Facebook friend who doesn't play yet: name, picture and an invite button.
/// </summary>
public class UiInvitableFriendItem : MonoBehaviour
{
	public GameObject _Container;
	public UILabel _Name;
	public UIProfilePicture2D _Picture;
	public Action OnInviteComplete;

	private User mUser;

	public void Init(User inUser, UIGrid inGrid, int inIndex)
	{
		mUser = inUser;
		name = inIndex.ToString();
		_Container.SetActive(true);
		_Name.text = inUser.FirstName;
		_Picture.PictureURL = inUser.UrlToPicture;
		inGrid.DelayedReposition();
	}

	public void Reset()
	{
		_Container.SetActive(false);
	}

	/// <summary>Sends the game's invite to this row's friend; OnInviteComplete runs when it went out.</summary>
	public void OnClickInvite()
	{
		FacebookManager.Instance.OnSendAppInvites += OnInviteSent;
		FacebookManager.Instance.SendAppInviteToFriends(mUser.ID);
	}

	private void OnInviteSent(bool inSuccess)
	{
		FacebookManager.Instance.OnSendAppInvites -= OnInviteSent;
		if (inSuccess && OnInviteComplete != null)
		{
			OnInviteComplete();
		}
	}
}
