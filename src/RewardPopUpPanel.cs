/*
 * A popup, created from resources by the static Show, that grants either a rate-us reward or an
 * FB-connect reward. The static pRateUsReward chooses which, and it must be set before Show
 * because Awake reads it. Awake reparents the popup under the overlay panels and fills its labels
 * from config. Collect adds currency, saves, hides, then fires and clears OnRewardCollected. When
 * the out tween finishes, the flag is reset and the object destroys itself.
 */
using System;
using SelneRa;
using UnityEngine;
using PlayerIOManager;

public class RewardPopupPanel : GuiPanel
{
    public UILabel _Message;

    public UILabel _RewardValue;

    public UILabel _PopUpTitle;

    public UILabel _SuccessMessage;

    public UIButton _CollectButton;

    public static bool pRateUsReward = false;

    public static bool pIsPopupShown = false;

    protected override void Awake()
    {
        base.Awake();
        // Reparenting and then resetting scale and position places the popup at the overlay origin
        // whatever the prefab's transform.
        transform.parent = GuiManager.Instance._OverlayPanels;
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;

        OnTweenOutComplete += OnOutTweenDone;

        _Message.text = Localization.Get("continue");

        if (pRateUsReward)
        {
            // OnCollectPressed reads the same keys with the same fallback arguments, so the amount
            // shown matches the amount granted.
            _RewardValue.text = GameDataConfig.GetInt("RateUsRewardAmount", 5).ToString();
            _SuccessMessage.text = Localization.Get("rate_us_success");
            _PopUpTitle.text = Localization.Get("rate_us");
        }
        else
        {
            _RewardValue.text = GameDataConfig.GetInt("FBConnectReward", 20).ToString();
            _SuccessMessage.text = Localization.Get("fb_conn_success");
            _PopUpTitle.text = Localization.Get("unlockCityTitle");
        }

        if (_CollectButton != null)
        {
            UIEventListener.Get(_CollectButton.gameObject).onClickBegin += 
                (go) =>
                {
                    OnCollectPressed();
                };
        }
    }

    private void OnCollectPressed()
    {
        if (pRateUsReward)
        {
            PlayerIOManager.UserData.AddHardCurrency(GameDataConfig.GetInt("RateUsRewardAmount", 5), true);
        }
        else
        {
            // The FB reward's currency comes from a config flag whose fallback is false, meaning
            // soft currency; the rate-us path always grants hard currency.
            bool hardCurrencyReward = GameDataConfig.GetBool("FBConnectRewardHardCurrency", false);
            if(hardCurrencyReward)
            {
                PlayerIOManager.UserData.AddHardCurrency(GameDataConfig.GetInt("FBConnectReward", 20), true);
            }
            else
            {
                PlayerIOManager.UserData.AddSoftCurrency(GameDataConfig.GetInt("FBConnectReward", 20), true);
            }            
        }

        UserData.Save();

        Hide();

        if (OnRewardCollected != null)
        {
            OnRewardCollected();
        }

        // Clearing after the call makes a callback run for one collection only, so the next popup
        // starts with none.
        OnRewardCollected = null;

        pIsPopupShown = false;
    }

    private void OnOutTweenDone()
    {
        // The flag resets only when the out tween ends, so a later popup shows the FB reward
        // unless the flag is set again.
        pRateUsReward = false;

        OnTweenOutComplete -= OnOutTweenDone;

        Destroy(gameObject);
    }

    public static void Show()
    {
        // Set before instantiation; OnCollectPressed clears it, but destroying the popup does not.
        pIsPopupShown = true;

        GameObject popup = Instantiate(ResourceManager.LoadFromResources<GameObject>("Panel - RewardPopUp"));
        popup.SetActive(true);
    }

    /// <summary>
    /// Will be invoked if the user collects the RewardPopUpPanel reward
    /// </summary>
    public static Action OnRewardCollected = null;
}
