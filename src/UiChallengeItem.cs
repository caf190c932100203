using System;
using System.Collections.Generic;
using SelneRa;
using UnityEngine;

/// <summary>
/// One row of the challenges list: the challenge's text, a nudge button and a delete button.
/// </summary>
public class UiChallengeItem : MonoBehaviour
{
	public UILabel _ChallengeText;
	public CGWidget _NudgeBtn;
	public GameObject _Container;
	public Action<UiChallengeItem> OnChallengeItemDeleted;
	public Action<CGChallengeData> OnChallengeUpdated;

	private CGChallengeData mChallengeData;

	public CGChallengeData pChallengeData
	{
		get { return mChallengeData; }
	}

	/// <summary>A null challenge leaves the row empty.</summary>
	public void Init(CGChallengeData inData)
	{
		mChallengeData = inData;
		_Container.SetActive(inData != null);
		if (inData != null)
		{
			_ChallengeText.text = string.Format(Localization.Get("challenge_from_text"), inData.OpponentName);
		}
	}

	public void Reset()
	{
		mChallengeData = null;
		_Container.SetActive(false);
	}

	/// <summary>Nudges the opponent; the next nudge waits for the buzz interval (GameDataConfig "ChallengeBuzzTime",
	/// seconds), saved with the sent challenge.</summary>
	public void OnClickNudge()
	{
		mChallengeData.BuzzExpireTime = ServerTime.pCurrentTime.AddSeconds(GameDataConfig.GetInt("ChallengeBuzzTime", 3600));
		List<CGChallengeData> sent = PWFModeManager.GetSavedChallenges();
		sent.FindAll(challenge => challenge.ChallengeID == mChallengeData.ChallengeID).ForEach(challenge => challenge.BuzzExpireTime = mChallengeData.BuzzExpireTime);
		PWFModeManager.SaveToSentChallenges(sent);
		_NudgeBtn.SetDisabled(true);
		if (OnChallengeUpdated != null)
		{
			OnChallengeUpdated(mChallengeData);
		}
	}

	public void OnClickDelete()
	{
		if (OnChallengeItemDeleted != null)
		{
			OnChallengeItemDeleted(this);
		}
	}
}
