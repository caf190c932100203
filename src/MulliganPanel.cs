/*
 * Drives a match-time booster button for the one powerup type set on the component. It decides
 * whether the booster can be used, shows its price or a "free" label with the matching currency
 * icon, and raises the static OnPowerUpActivated event when pressed. UpdateUI restarts a
 * short-delay coroutine that reads PowerupManager's usage and unlock data, so price and
 * availability follow the current usage count. A climax shot from MatchLogic disables the widgets,
 * and two flags track the in and out animations.
 */
using UnityEngine;
using System.Collections;

public class MulliganPanel : GuiPanel {

	public UITweener[] mulliganAnimateIn;
	public UITweener[] mulliganAnimateOut;

	public UIButton mulliganButton;

	/// <summary>
	/// Gathered in Awake after UpdateUI is called; the coroutine waits 0.1 seconds before reading
	/// it, so it is filled by then.
	/// </summary>
	private CGWidget[] mWidgets;

	public UILabel priceLabel;

    public CGWidget crownsIcon;
    public CGWidget _CashIcon;

	public bool mulliganShown = false;
	public bool mulliganActive = false;

	public PowerupType type = PowerupType.Undefined;	//Need to set this in editor.

	public UILabel freeLabel;

	protected override void Awake()
	{
		base.Awake ();
		UpdateUI ();
		mWidgets = GetComponentsInChildren<CGWidget>();

		MatchLogic.OnClimaxActivated += HandleOnClimaxShotActive;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		MatchLogic.OnClimaxActivated -= HandleOnClimaxShotActive;
	}

	public event System.Action<int> HandleMulliganOnPress;

	/// <summary>
	/// Requires unused cost tiers: with 3 tiers and 3 uses it returns false. Event matches are then
	/// always allowed. With stage match info, it allows the booster when the info count exceeds the
	/// unlock index or the current match has reached it. Without match info, it allows it only when
	/// the current match equals the unlock index exactly.
	/// </summary>
	private bool CanEnableBooster(PowerUpUnLockData inUnlockData, PowerUpUsageDetail inUsageData)
	{
		if (inUsageData._CostDetail.Count > inUsageData.GetUsedCount())
		{
			MatchInfo[] matchinfo = StageManager.Instance.currentStageMatchInfo;
			if (StageManager.CurrentMatchType == MatchData.Type.EVENT)
			{
				return true;
			}

			if (matchinfo != null && matchinfo.Length > 0)
			{
				if (matchinfo.Length > inUnlockData._UnlocksAtLevelIdx || StageManager.currentMatch >= inUnlockData._UnlocksAtLevelIdx)
				{
					return true;
				}
			}
			else if (inUnlockData._UnlocksAtLevelIdx == StageManager.currentMatch)
			{
				return true;
			}
		}

		return false;
	}

	IEnumerator UpdateUiCoroutine ()
	{
		yield return new WaitForSeconds (0.1f);
		PowerUpUsageDetail powerUpData = PowerupManager.Instance.pPowerUpUsageDetails.Find(p => p._Type == type);
		if(powerUpData != null)
		{
			if (PowerupManager.Instance._PowerUpUnLockData != null)
			{
				PowerUpUnLockData unlockData = PowerupManager.Instance._PowerUpUnLockData.Find(p=> p._Type == type);
								
				if(unlockData != null && mWidgets != null && mWidgets.Length > 0)
				{
					bool isEnabled = false;
					if(CanEnableBooster(unlockData, powerUpData))
					{
						isEnabled = true;
					}
					else
					{
						isEnabled = false;
					}

					for (int i = 0; i < mWidgets.Length; i++)
					{
						mWidgets[i].SetDisabled(!isEnabled, true);
					}
				}
			}

			if (PowerupManager.Instance.powerupPrice.ContainsKey(type) && powerUpData._CostDetail.Count > powerUpData.GetUsedCount())
			{
				// The price comes from the tier at the current use count, so each use moves to the
				// next tier; e.g. costs [0, 5, 10] after one use give 5. A price of 0 shows an
				// empty label.
				_Price = powerUpData._CostDetail[powerUpData.GetUsedCount()]._Cost;
				if(_Price == 0)
				{
					priceLabel.text = string.Empty;
				}
				else
				{	
					priceLabel.text = _Price.ToString();
				}
			}
			// Any remaining free uses hide the price and both currency icons and show the "free"
			// label instead.
			if ((PowerupManager.Instance.freePowerUps != null) && PowerupManager.Instance.freePowerUps.ContainsKey(type) && PowerupManager.Instance.freePowerUps[type] > 0)
			{
				priceLabel.gameObject.SetActive(false);
				if (crownsIcon != null)
				{
					crownsIcon.SetVisibility(false);
				}
				if (_CashIcon != null)
				{
					_CashIcon.SetVisibility(false);
				}
				if (freeLabel != null)
				{
					freeLabel.gameObject.SetActive(true);
					freeLabel.text = Localization.Get("free");
				}
			}
			else if (type != PowerupType.Undefined)
			{
				priceLabel.gameObject.SetActive(true);
				freeLabel.gameObject.SetActive(false);
				if (powerUpData._CostDetail.Count > powerUpData.GetUsedCount())
				{
					// Soft currency shows the crowns icon; any other currency shows the cash icon.
					if(powerUpData._CostDetail[powerUpData.GetUsedCount()]._CurrencyType == CurrencyType.SoftCurrency)
					{
						if (_CashIcon != null)
						{
							_CashIcon.SetVisibility(false);
						}
						if (crownsIcon)
						{
							crownsIcon.SetVisibility(true);
						}
					}
					else
					{
						if (crownsIcon)
						{
							crownsIcon.SetVisibility(false);
						}
						if (_CashIcon != null)
						{
							_CashIcon.SetVisibility(true);
						}
					}
				}
			}
		}
	}

	public void UpdateUI()
	{
		// Stopping the coroutine by name first leaves only one pending refresh.
		StopCoroutine("UpdateUiCoroutine");
		StartCoroutine("UpdateUiCoroutine");
	}

	void Start()
	{
		UIEventListener.Get(mulliganButton.gameObject).onClickBegin += delegate(GameObject go) {
			HandleMulliganPress ();
		};
	}
	
	public void SetPrice (int price) {
		priceLabel.text = price.ToString ();
	}
	
	public void OnEnable()
	{
		UpdateUI();
		if(StageManager.Instance != null && StageManager.matchStateData != null)
			StageManager.matchStateData.OnChange += HandleMulliganUpdate;
	}
	
	public void OnDisable()
	{
		if(StageManager.matchStateData != null)
			StageManager.matchStateData.OnChange -= HandleMulliganUpdate;
	}

	public void OnMatchStart () {
		mulliganShown = false;
	}

	void HandleMulliganUpdate (MatchChangeType type)
	{
	}

	/// <summary>
	/// Plays the in animation unless the panel was already shown this match and is still active;
	/// OnMatchStart clears the shown flag.
	/// </summary>
	public void AnimateMulliganIn()
	{
		if (!mulliganShown || !mulliganActive)
        {
			GuiManager.PlayTweenArray(mulliganAnimateIn);
			
			mulliganShown = true;
			mulliganActive = true;
		}
	}

	public void AnimateMulliganOut()
	{
		GuiManager.PlayTweenArray(mulliganAnimateOut);

		mulliganActive = false;
	}
	
	/// <summary>
	/// Activates the booster free when the "TutorialRetake" tutorial finishes and the powerup is
	/// not already active.
	/// </summary>
	void HandleTutorialManagerOnTutorialFinished (Tutorial tutorial)
	{
		if(tutorial != null  && tutorial.name == "TutorialRetake")
		{
			if (!PowerupManager.PowerupIsActive(type))
			{
				if (OnPowerUpActivated != null)
				{
					OnPowerUpActivated(type, 0);
				}
			}
		}
	}

	void HandleMulliganPress ()
	{
		if (!PowerupManager.PowerupIsActive(type))
		{
			if (OnPowerUpActivated != null)
			{
				// The current price is passed along. The tutorial path in
				// HandleTutorialManagerOnTutorialFinished passes 0 to activate it free.
				OnPowerUpActivated(type, _Price);
			}
		}
	}

	public void Deinit()
	{
		foreach(UITweener ani in mulliganAnimateIn)
		{
			ani.ResetTween();
		}
	}

	/// <summary>
	/// Keeps its default of 5 until the coroutine reads a cost tier; this value is what a press
	/// passes along.
	/// </summary>
	[HideInInspector]
	public int _Price = 5;

	public static event System.Action<PowerupType,int> OnPowerUpActivated;

	void HandleOnClimaxShotActive(bool inIsClimaxShotActive)
	{
		if(inIsClimaxShotActive)
		{
			DisableMulligan();
		}
	}

	/// <summary>
	/// Disables every child widget except the cash icon.
	/// </summary>
	public void DisableMulligan()
	{
		if (mWidgets != null && mWidgets.Length > 0)
		{
			for (int i = 0; i < mWidgets.Length; i++)
			{
				if(mWidgets[i] != _CashIcon)
				{
					mWidgets[i].SetDisabled(true, true);
				}
			}
		}
	}

}
