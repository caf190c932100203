/*
 * Runs the free-kick mini-game panel. It hides the cost and countdown widgets until the
 * FreeKickManager singleton reports the game active, and shows that manager's timer ticks as a
 * localized hh:mm:ss countdown. It passes play and close button clicks on through its own events.
 * Start subscribes to the manager, OnDestroy unsubscribes, and OnEnable refreshes the description
 * and maximum cash reward each time the panel is enabled.
 */
using System;
using UnityEngine;

public class MiniGamePanel : GuiPanel
{
    public event Action OnClickClosed;
    public event Action OnClickPlay;

    public CGWidget _FreeKickCostWidget;

    public CGWidget _FreekickTimer;
   
    public CGWidget _SpinnerPlayBtn;

    public CGWidget _SpinnerDetailWidget;

    public CGWidget _DescriptionWidget;

    public CGWidget _CashRewardWidget;

    public void Start()
    {
        // Both widgets start hidden and appear only once the manager raises OnActivateMiniGame
        // with true.
        HandleOnActivateMiniGame(false);
        // Subscribed in Start and removed in OnDestroy.
        SelneRa.FreeKickManager.Instance.onMiniGameTimerUpdate += HandleOnMiniGameTimerUpdate;
        SelneRa.FreeKickManager.Instance.OnActivateMiniGame += HandleOnActivateMiniGame;
        if (_FreeKickCostWidget != null)
        {
            _FreeKickCostWidget.SetText(SelneRa.FreeKickManager.Instance.GetRetryCost().ToString(), true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SelneRa.FreeKickManager.Instance.onMiniGameTimerUpdate -= HandleOnMiniGameTimerUpdate;
        SelneRa.FreeKickManager.Instance.OnActivateMiniGame -= HandleOnActivateMiniGame;
    }

    void OnEnable()
    {
        // The reward falls back to 0 when no manager instance exists yet.
        int lMaximumReward = 0;
        if (SelneRa.FreeKickManager.Instance != null)
        {
            lMaximumReward = SelneRa.FreeKickManager.Instance.GetMaximumReward();
        }

        if (_DescriptionWidget != null)
        {
            _DescriptionWidget.SetText(Localization.Get("freeKick_desc_challenge"), true);
        }

        if (_CashRewardWidget != null)
        {
            _CashRewardWidget.SetText(Utilities.GetNumInUSFormat(lMaximumReward), true);
        }
    }
    
    private void HandleOnActivateMiniGame(bool inStatus)
    {
        if (_FreeKickCostWidget != null)
        {
            _FreeKickCostWidget.gameObject.SetActive(inStatus);
        }
        if (_FreekickTimer != null)
        {
            _FreekickTimer.gameObject.SetActive(inStatus);
        }
    }

    public void HandleOnFreeKickPlayClicked()
    {
        // Raising is skipped when nothing subscribes, so an unwired play button does nothing.
        if (OnClickPlay != null) OnClickPlay();
    }

    public void HandleOnCloseClicked()
    {
        if (OnClickClosed != null) OnClickClosed();
    }

    private void HandleOnMiniGameTimerUpdate(double inTimer)
    {
        if (_FreekickTimer != null)
        {
            // Hours excludes whole days, so 90061 seconds renders as 01:01:01 rather than
            // 25:01:01.
            TimeSpan lTimeSpanValue = TimeSpan.FromSeconds(inTimer);
            _FreekickTimer.SetText(Localization.Get("next_freekick_ready") + " " + string.Format("{0:00}:{1:00}:{2:00}", lTimeSpanValue.Hours, lTimeSpanValue.Minutes, lTimeSpanValue.Seconds),true);
        }
    }
}
