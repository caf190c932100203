using System;
using SelneRa;
using UnityEngine;

/// <summary>
/// The popup that offers a reward for watching a video ad: it shows the reward and its text, and collecting hides it
/// and runs the collect action.
/// </summary>
public class VideoAdRewardPopup : GuiPanel
{
	public UILabel _RewardLabel;
	public UILabel _MessageLabel;
	public GameObject _CollectButton;

	private Action mOnCollect;

	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(_CollectButton).onClick += go => Collect();
	}

	public void ShowRewardPopup(VideoRewardTypes inType, int inReward, string inText, Action inOnCollect)
	{
		mOnCollect = inOnCollect;
		Show(true);
		_RewardLabel.text = inReward + " " + Localization.Get(inType.ToString());
		_MessageLabel.text = inText;
	}

	private void Collect()
	{
		Hide(true);
		Action onCollect = mOnCollect;
		mOnCollect = null;
		if (onCollect != null)
		{
			onCollect();
		}
	}
}
