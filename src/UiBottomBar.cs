using UnityEngine;

/// <summary>
/// The main menu's bottom bar; its challenges button carries a badge with the number of challenges.
/// </summary>
public class UiBottomBar : GuiSingleton<UiBottomBar>
{
	public UILabel _ChallengesCount;

	public int pChallengesCount
	{
		get { return int.Parse(_ChallengesCount.text); }
		set
		{
			_ChallengesCount.text = value.ToString();
			_ChallengesCount.transform.parent.gameObject.SetActive(value > 0);
		}
	}
}
