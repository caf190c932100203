using UnityEngine;

/// <summary>
/// The main menu's bottom bar; its badge shows the number of challenges (hidden at none).
/// </summary>
public class UiBottomBar : GuiSingleton<UiBottomBar>
{
	public UILabel _ChallengesCount;

	public int pChallengesCount
	{
		set
		{
			_ChallengesCount.text = value.ToString();
			_ChallengesCount.gameObject.SetActive(value > 0);
		}
	}
}
