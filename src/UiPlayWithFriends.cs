using System;
using System.Collections.Generic;
using SelneRa;
using UnityEngine;

/// <summary>
/// The play-with-friends screen. Its tabs are child objects named after them ("Friends": the friends list,
/// "Inbox": the challenges); one is shown at a time.
/// </summary>
public class UiPlayWithFriends : GuiSingleton<UiPlayWithFriends>
{
	public UiChallenges _ChallengesUI;
	public GameObject[] _Tabs;
	public UILabel _ChallengesCount;

	public static void ShowUI(string inTab)
	{
		Instance.Show();
		foreach (GameObject tab in Instance._Tabs)
		{
			tab.SetActive(tab.name == inTab);
		}
	}

	/// <summary>Sends a challenge to the friend of the row: it waits in the sent list for the friend's reply.</summary>
	public void OnChallengeFriends(UiFriendItem inItem)
	{
		List<CGChallengeData> sent = PWFModeManager.GetSavedChallenges();
		sent.Add(new CGChallengeData { ChallengeID = Guid.NewGuid().ToString(), OpponentName = inItem.pFriendInfo.Name, BuzzExpireTime = ServerTime.pCurrentTime });
		PWFModeManager.SaveToSentChallenges(sent);
		_ChallengesUI.FriendStatusChanged();
	}

	public void OnChallengesUpdated(int inCount)
	{
		_ChallengesCount.text = inCount.ToString();
	}
}
