/*
 * Fills one stage card from arena settings and the player's progress in StageManager. SetStageInfo
 * stores the arena data and reads pShowingForState from UiStageSelection to choose between the
 * "Career Map" and other screens. It then sets the lock overlay, progress bar, ball counter,
 * button colors and reward labels. Awake must run first, because it records the clock position
 * that HandlePlayWithFriends restores. UpdateRewardData can refresh the reward labels later, but
 * only after SetStageInfo has stored data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card shown in the stage selection screen for a single arena/stage.
/// </summary>
public class UiStageInfo : CGWidget
{
	public UILabel _Reward;
	public UILabel _TournamentReward;
	public UILabel _RunnerUpReward;
	public UILabel _Fee;
	public UILabel _Time;
	public UILabel _PlayerMultValue;
	public UILabel _Win;
	public UILabel _Loss;
	public UILabel _StarsAchieved;
	public CGWidget _UnlockedStageWidget;
	public GameObject _ContentTable;
	public UIWidget _Clock;
	public UIProgressBar _ProgressBar;
	public Anim3D _Anim;
	public UIButton _Button;
	public BoxCollider _Blocker;
	public GameObject _DisableDummy;
	public GameObject _LockedState;
	public Transform _MainContainer;
	public GameObject _ComingSoon;
	public GameObject _StarsUnlockWidget;
	public GameObject _SingleRewardGroup;
	public GameObject _TournamentRewardGroup;
	public UITable _Table;
	public GameObject _DummyContainer;
	public UILabel _CityName;

	/// <summary>
	/// Clock local position captured in Awake; used by HandlePlayWithFriends to restore the default
	/// layout.
	/// </summary>
	private Vector3 mClockStartPos;
	/// <summary>
	/// Null until SetStageInfo runs, so UpdateRewardData does nothing before then.
	/// </summary>
	private CGMatchArenaSettings.CGMatchAreana mStageData;

	/// <summary>
	/// Objects shown in the normal layout and hidden in play-with-friends mode.
	/// </summary>
	public List<GameObject> _DisableGroup = new List<GameObject>();

	public CGMatchArenaSettings.CGMatchAreana pStageData
	{
		get { return mStageData; }
	}

	private bool IsStageUnlocked(Stage inStage)
	{
		// A stage counts as unlocked once the number of recorded matches reaches the cumulative
		// match count returned for the stage before it. For example, with 8 recorded and 8
		// required, it is unlocked.
		if (StageManager.CurrentStageMatchInfo.Length >= StageManager.GetMatchesTillStage((int)StageManager.GetPreviousStage(inStage))) {
			return true;
		}
		return false;
	}

	public void SetStageInfo(CGMatchArenaSettings.CGMatchAreana stage)
	{
		mStageData = stage;
		// Clicks on the disabled dummy are routed to the locked-stage sound.
		UIEventListener.Get(_DisableDummy).onClick += go => PlayLockedTierSFX();

		bool isCareerMap = GuiSingleton<UiStageSelection>.Instance.pShowingForState == "Career Map";
		_StarsUnlockWidget.transform.parent.gameObject.SetActive(isCareerMap);
		Stage stageId = (Stage)stage._Id;

		if (_CityName != null) {
			// The city name is shown only for stages that are not available to play.
			_CityName.gameObject.SetActive(!stage._IsAvailableToPlay);
			_CityName.text = stage._Name;
		}

		if (_ProgressBar != null) {
			if (isCareerMap && IsStageUnlocked(stageId) && stage._IsAvailableToPlay) {
				_ProgressBar.gameObject.SetActive(true);
				int matchesBefore = StageManager.GetMatchesTillStage((int)StageManager.GetPreviousStage(stageId));
				int matchesPlayed = StageManager.CurrentStageMatchInfo.Length - matchesBefore;
				// The float cast avoids integer division. For example, 10 matches before, 13
				// recorded and 5 matches in this stage gives 3/5 = 0.6.
				_ProgressBar.value = (float)matchesPlayed / StageManager.GetMatches(stageId).Length;
			} else {
				_ProgressBar.gameObject.SetActive(false);
			}
		}

		if (isCareerMap) {
			if (!IsStageUnlocked(stageId)) {
				_UnlockedStageWidget.gameObject.SetActive(true);
				string ballsText = Localization.Get("balls_to_collect");
				SelneRa.StageData stageData = StageManager.Instance.Database.GetStageDataFromID(stageId.ToString());
				// The overlay shows the cumulative match count of the stage whose id is one lower.
				_UnlockedStageWidget.SetText(StageManager.GetMatchesTillStage((int)stageId - 1).ToString(), true);
				int ballsEarned = StageManager.Instance.GetBallsEarned(stageId);
				// Earned balls are capped at the requirement. With 12 earned and 10 required, both
				// {x} and {y} become 10.
				if (ballsEarned >= stageData.RequiredBalls) {
					ballsText = ballsText.Replace("{x}", stageData.RequiredBalls.ToString()).Replace("{y}", stageData.RequiredBalls.ToString());
				} else {
					ballsText = ballsText.Replace("{x}", ballsEarned.ToString()).Replace("{y}", stageData.RequiredBalls.ToString());
				}
				_StarsAchieved.text = ballsText;
			} else if (stage._IsAvailableToPlay) {
				// The maximum is this stage's match count times NumMatchBalls per match.
				_StarsAchieved.text = StageManager.Instance.GetBallsEarnedInStage(stageId) + "/" + (StageManager.GetMatches(stageId).Length * (int)MatchBall.NumMatchBalls);
				_UnlockedStageWidget.gameObject.SetActive(false);
			}
		} else {
			// Outside the career map, the overlay appears only when recorded matches fall below
			// _UnlocksAtLevel. Missing data leaves the stage shown as unlocked.
			bool isLocked = mStageData != null && StageManager.CurrentStageMatchInfo != null && StageManager.CurrentStageMatchInfo.Length < mStageData._UnlocksAtLevel;
			_UnlockedStageWidget.gameObject.SetActive(isLocked);
			if (isLocked) {
				_UnlockedStageWidget.SetText(mStageData._UnlocksAtLevel.ToString(), true);
			}
		}

		_DummyContainer.SetActive(GuiSingleton<UiStageSelection>.Instance.pShowingForState == "OneVsOne");
		_Button.defaultColor = stage._NormalColor;
		_Button.hover = stage._HoverColor;
		_Button.pressed = stage._PressedColor;
		if (_Sprite != null) {
			_Sprite.color = stage._NormalColor;
		}
		SetRewardData(mStageData);
		SetTextureFromBundle(stage._IconPath);
		// Each call resets the card to the normal, non-friends layout.
		HandlePlayWithFriends(false);
		gameObject.SetActive(true);
	}

	public void UpdateRewardData()
	{
		if (mStageData != null) {
			SetRewardData(mStageData);
		}
	}

	public override void Awake()
	{
		base.Awake();
		if (_Clock != null) {
			mClockStartPos = _Clock.transform.localPosition;
		}
	}

	public void PlayLockedTierSFX()
	{
		// The sound plays only while the locked overlay is active and the card's vertical scale is
		// at least 1.
		if (_LockedState.activeInHierarchy) {
			if (transform.localScale.y >= 1f) {
				SelneRa.AudioController.PlaySFX("Stage_Locked", false, "SFX", 1f, 1f, 0f);
			}
		}
	}

	private void HandlePlayWithFriends(bool isPlayWithFriends)
	{
		foreach (GameObject item in _DisableGroup) {
			item.SetActive(!isPlayWithFriends);
		}
		if (_Clock != null) {
			if (isPlayWithFriends) {
				// Friends mode zeroes x and z, keeping only the original height.
				_Clock.transform.localPosition = new Vector3(0f, mClockStartPos.y, 0f);
			} else {
				_Clock.transform.localPosition = mClockStartPos;
			}
		}
	}

	private void SetRewardData(CGMatchArenaSettings.CGMatchAreana stage)
	{
		if (_Fee != null) {
			_Fee.text = Utilities.GetNumInUSFormat(stage._BetAmount);
		}
		if (_Time != null) {
			_Time.text = stage._PlayDuration.ToString();
		}

		// Two- and three-round game types show winner and runner-up amounts; other types show one
		// reward label.
		bool isTournament = KOTournamentManager.CurrentGameType == GameType.ThreeRounds || KOTournamentManager.CurrentGameType == GameType.TwoRounds;
		if (isTournament) {
			if (_TournamentReward != null) {
				_TournamentReward.text = Utilities.GetNumInUSFormat(stage._WinnerAmount);
			}
			if (_RunnerUpReward != null) {
				_RunnerUpReward.text = Utilities.GetNumInUSFormat(stage._RunnerUpAmount);
			}
		} else if (_Reward != null) {
			_Reward.text = Utilities.GetNumInUSFormat(stage._WinnerAmount);
		}

		if (_PlayerMultValue != null) {
			// The value is read from PlayerPrefs under the stage name, defaulting to 0.
			_PlayerMultValue.text = PlayerPrefs.GetInt(stage._Name, 0).ToString();
		}
		if (_SingleRewardGroup != null) {
			_SingleRewardGroup.SetActive(!isTournament);
		}
		if (_TournamentRewardGroup != null) {
			_TournamentRewardGroup.SetActive(isTournament);
		}
	}
}
