/*
 * Popup that fills its labels with localized round, level or bonus-shot text before showing, then
 * plays its container and label animations. ShowRoundComplete sets a flag that switches the label
 * to a round-begins animation. While that flag is set, Hide raises OnRoundBeginsShown and clears
 * the flag. OnBonusShot sets the volume of the second text's default clip to 1 or 0, depending on
 * whether the bonus-shot text is showing.
 */
using System;
using UnityEngine;

public class BonusPopUp : GenericGuiPanel
{
	public Action OnRoundBeginsShown;
	public UILabel _ObjectiveCompleted;
	public UILabel _NextObjectives;
	public Anim3D _ObjectiveCompletedAnim;//used to set showed anim
	public Anim3D _ContainerAnim;

	public Anim3D _SecondTextAnim;

	/// <summary>
	/// Set by ShowRoundComplete when more rounds remain; while set, Show leaves the labels as they
	/// are.
	/// </summary>
	bool mShowOnlyRoundBegins;

	public string _LevelCompletedText = "goalsCompleted";
	public string _RoundCompletedText = "round_completed";
	public string _RoundsCompletedText = "rounds_completed";
	public string _BonusShotText = "bonusShot";
	public string _NextRoundText = "round_starts";

	// call this function to show popup
	public override void Show(bool animate = true)
	{
		if (!mShowOnlyRoundBegins)
		{
			if (_ObjectiveCompleted != null)
			{
				// Branch order matters: a level that can start another round gets the numbered
				// round text, any other round-based level the all-rounds text, and everything else
				// the level text.
				if (QuestManager.Instance != null && QuestManager.Instance.CanStartNextRound())
				{
					string roundCompleted = Localization.Get(_RoundCompletedText);
					if (!string.IsNullOrEmpty(roundCompleted))
					{
						// Rounds are counted from zero, so pCurrentRound 0 replaces {x} with 1.
						_ObjectiveCompleted.text = roundCompleted.Replace("{x}", (StageManager.pCurrentRound + 1).ToString());
					}
				}
				else if (QuestManager.Instance != null && QuestManager.Instance.IsRoundBasedLevel())
				{
					if (!string.IsNullOrEmpty(Localization.Get(_RoundsCompletedText)))
					{
						_ObjectiveCompleted.text = Localization.Get(_RoundsCompletedText);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(Localization.Get(_LevelCompletedText)))
					{
						_ObjectiveCompleted.text = Localization.Get(_LevelCompletedText);
					}
				}
			}

			if (_NextObjectives != null && _ObjectiveCompleted != null)
			{
				// An empty localization leaves the previous label text in place.
				if (!string.IsNullOrEmpty(Localization.Get(_BonusShotText)))
				{
					_NextObjectives.text = Localization.Get(_BonusShotText);
				}
			}
		}

		base.Show(animate);

		if (_ContainerAnim != null)
		{
			_ContainerAnim.Play("Show");
		}
	}

	public override void Hide(bool animate = true)
	{
		base.Hide(animate);
		
		if (mShowOnlyRoundBegins)
		{
			if (OnRoundBeginsShown != null)
				OnRoundBeginsShown();
			// Clearing after the callback sends later Show calls back through the normal label
			// branches.
			mShowOnlyRoundBegins = false;
		}
	}

	//called by Generic Panel when animation completed
	public void OnContainerInAnimComplete()
	{
		if (mShowOnlyRoundBegins)
		{
			_ObjectiveCompletedAnim.Play("ShowRoundBegins");
		}
		else
		{
			_ObjectiveCompletedAnim.PlayDefaultAnim();
		}
	}

	//This function shows "ROUND COMPLETED" popUp
	public void ShowRoundComplete()
	{
		// With 3 rounds, rounds 0 and 1 set the flag and round 2, the last, clears it, so on the
		// last round Show rewrites the label through its normal branches.
		mShowOnlyRoundBegins = StageManager.pCurrentRound < StageManager.GetMatch()._QuestData.GetNumberOfRounds() - 1;
		string roundCompleted = Localization.Get(_RoundCompletedText);
		if (!string.IsNullOrEmpty(roundCompleted))
		{
			_ObjectiveCompleted.text = roundCompleted.Replace("{x}", (StageManager.pCurrentRound + 1).ToString());
		}

		Show(true);
	}

	//called by Anim3d - controls level indicator anim (indicates there is bonus shot next)
	public void OnBonusShot()
	{
        AnimBase anim = null;
        // Only the first clip whose name matches the default animation is used.
        foreach (AnimBase clip in _SecondTextAnim._Anims)
        {
            if (clip._Name == _SecondTextAnim._DefaultAnim)
            {
                anim = clip;
                break;
            }
        }

		// Comparing with the localized text tells whether Show set the bonus-shot text; only then
		// is the clip heard.
		if (_NextObjectives.text == Localization.Get(_BonusShotText))
        {
            anim._Volume = 1f;
        }
        else
        {
            anim._Volume = 0f;
        }
    }

}
