using System.Collections.Generic;
using SelneRa;
using UnityEngine;

/// <summary>
/// The inbox of the play-with-friends screen: the challenges this player sent, from the saved list, each awaiting
/// the opponent's reply, and a row (a copy of _RequestTemplate) per buddy request waiting at the backend. Opening
/// it reads the requests again; accepting or rejecting one reads the friends again.
/// </summary>
public class UiChallenges : MonoBehaviour
{
	public UiChallengesMenu _Menu;
	public UILabel _Count;
	public UiFriendRequestItem _RequestTemplate;

	private void OnEnable()
	{
		FriendManager.OnFriendStatusChangedEvent += FriendStatusChanged;
		FriendStatusChanged();
		FriendManager.pInstance.Refresh();
	}

	private void OnDisable()
	{
		FriendManager.OnFriendStatusChangedEvent -= FriendStatusChanged;
	}

	/// <summary>Rebuilds the lists (friends or requests changed, or a challenge was sent).</summary>
	public void FriendStatusChanged()
	{
		foreach (Transform row in _RequestTemplate.transform.parent)
		{
			if (row != _RequestTemplate.transform)
			{
				Destroy(row.gameObject);
			}
		}
		foreach (CGPlayerInfo request in FriendManager.pInstance.pBuddyRequests)
		{
			UiFriendRequestItem row = Instantiate(_RequestTemplate, _RequestTemplate.transform.parent);
			row.Init(request);
			row.OnFriendAdded = row.OnFriendRejected = player => FriendManager.pInstance.Refresh();
		}
		List<ChallengesData> challenges = new List<ChallengesData>();
		foreach (CGChallengeData sent in PWFModeManager.GetSavedChallenges())
		{
			challenges.Add(new ChallengesData { _BeingChallenged = sent });
		}
		_Menu.PopulateItems(challenges);
		UpdateChallengesCount(challenges.Count);
	}

	public void UpdateChallengesCount(int inCount)
	{
		_Count.text = inCount.ToString();
	}
}
