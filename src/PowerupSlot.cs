/*
 * Drives one booster button: its icon, cost label, currency icon, charge count and locked overlay.
 * UpdateUI() with no argument refreshes pricing only while the object is active, reading the
 * cheapest cost and owned quantity from BoosterManager and comparing them with the player's
 * currencies. It also writes _Price, which PowerUpPanel sends with each click.
 * UpdateUI(BoosterRuleSet) instead binds a booster to the slot and keeps the parent visible only
 * for active boosters.
 */
using SelneRa.SoccerHeroes.Gameplay.Booster;
using System;
using UnityEngine;
public class PowerupSlot : BaseBehaviour
{
    public const int initialWidth = 142;

	public BoxCollider buttonCollider;

	public UISprite powerIcon;

	[HideInInspector]
	public int _Price = 5;

	public UISprite _CurrencyIcon;

	public UILabel _Cost;

    public UILabel _Charges;

    public PowerupType type;

    public CGWidget _LockedWidget;

    private void Awake()
    {

    }

    private void OnDisable()
    {
        // Re-enables the collider whenever the slot is disabled, so it starts clickable the next
        // time it is shown.
        buttonCollider.enabled = true;
    }

    /// <summary>
    /// Returns true only while uses remain (_CostDetail.Count above the used count). EVENT matches
    /// then pass outright. With stage match info, five entries and an unlock index of 3 pass
    /// because 5 &gt; 3; without that info, only an exact match of the current match index passes.
    /// </summary>
    private bool CanEnableBooster(PowerUpUnLockData inUnlockData, PowerUpUsageDetail inUsageData)
    {
        if (inUsageData._CostDetail.Count > inUsageData.GetUsedCount())
        {
            MatchInfo[] stageMatchInfo = StageManager.Instance.currentStageMatchInfo;

            if (StageManager.CurrentMatchType == MatchData.Type.EVENT)
            {
                return true;
            }

            if (stageMatchInfo != null && stageMatchInfo.Length > 0)
            {
                if (stageMatchInfo.Length > inUnlockData._UnlocksAtLevelIdx || StageManager.currentMatch >= inUnlockData._UnlocksAtLevelIdx)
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

    private void UpdateUi()
    {
        BoosterCostDetails.Details details = BoosterManager.GetMinCostDetailsFor(type);
        bool isAvailableForFree = BoosterManager.GetQuantityForItem(type) > 0;
        // Counts as insufficient only when the amount exceeds the balance of the matching
        // currency; for example, a hard cost of 10 against a balance of 8 is insufficient, and any
        // other currency type never is.
        bool isCurrencyInsufficient = (details._CurrencyType == CurrencyType.HardCurrency && details._Amount > UserData.pInstance.HardCurrency) ||
                            (details._CurrencyType == CurrencyType.SoftCurrency && details._Amount > UserData.pInstance.SoftCurrency);

        // The lock shows when the cost is unaffordable or the type is already active, but owned
        // free charges override both.
        _LockedWidget.SetDisabled(((isCurrencyInsufficient || PowerupManager.PowerupIsActive(type)) && !isAvailableForFree), true);
        _CurrencyIcon.gameObject.SetActive(!isAvailableForFree);
        _Cost.gameObject.SetActive(!isAvailableForFree);

        if (_Charges != null)
        {
            // The charges label's parent is toggled, so the label needs its own container object.
            _Charges.gameObject.transform.parent.gameObject.SetActive(isAvailableForFree);
        }

        // With two owned charges the price is 0; with none and a minimum cost of 15 it is 15.
        _Price = isAvailableForFree ? 0 : details._Amount;

        if (!isAvailableForFree)
        {
            _CurrencyIcon.spriteName = details._CurrencyType == CurrencyType.HardCurrency ? "CoinIcon 1" : "CashIcon";
            _Cost.text = _Price.ToString();
        }
        else if (_Charges != null)
        {
            _Charges.text = BoosterManager.GetQuantityForItem(type).ToString();
        }
    }

    public void UpdateUI()
    {
        if (gameObject.activeSelf)
        {
            UpdateUi();
        }
    }

    public void UpdateUI(BoosterRuleSet inSelectedBooster)
    {
        // The parent is activated and then set again per booster, so only active boosters stay
        // visible, while passive boosters and null hide the slot.
        gameObject.transform.parent.gameObject.SetActive(true);
        _LockedWidget.gameObject.SetActive(false);

        if (inSelectedBooster != null)
        {
            powerIcon.gameObject.SetActive(true);
            powerIcon.spriteName = inSelectedBooster._Key;
            // Reassigning type makes later UpdateUI() calls and clicks use the bound booster's
            // type.
            type = inSelectedBooster._Type;
            gameObject.transform.parent.gameObject.SetActive(inSelectedBooster._IsActiveBooster);
        }
        else
        {
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public void DisablePowerup()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void CalculateInitialPercents()
    {

    }

    public void ResizeWidth(float width)
    {

    }

    public void OnEnable()
    {
    }

    private void HandleOnClimaxShotActive(bool inIsClimaxShotActive)
    {
    }

    public void DisablePowerUpSlot()
    {
        // Forces the lock on regardless of cost; PowerUpPanel.DisablePowerUpSlot calls this for
        // every slot.
        _LockedWidget.SetDisabled(true, true);
    }
}
