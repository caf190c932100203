using System.Collections.Generic;
using SelneRa;
using UnityEngine;

/// <summary>
/// The challenges list of the play-with-friends screen: the challenges this player sent, from the saved list,
/// each awaiting the opponent's reply.
/// </summary>
public class UiChallenges : MonoBehaviour
{
	public UiChallengesMenu _Menu;
	public UILabel _Count;

	private void OnEnable()
	{
		FriendStatusChanged();
	}

	/// <summary>Rebuilds the list (friends were blocked or unblocked, or a challenge was sent).</summary>
	public void FriendStatusChanged()
	{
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
