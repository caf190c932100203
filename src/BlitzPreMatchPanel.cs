/*
 * Pre-match panel that turns clicks on its two buttons into the OnPlayClicked and OnFinishClicked
 * events and shows a stored TimeSpan in the countdown label. SetTimeSpan stores the span and
 * redraws the label, and SetData redraws it too.
 */
using System;
using UnityEngine;

public class BlitzPreMatchPanel : GuiPanel
{
    public UIButton playButton;
    public UIButton retryButton;
    public UILabel retryPriceLabel;
    public ItemListPanel itemList;
    public UILabel countdownLabel;
    public GameObject canPlayPanel;
    public GameObject cantPlayPanel;

    private System.TimeSpan _timeSpan;

    public event Action OnPlayClicked;
    public event Action OnFinishClicked;

    private void Start()
    {    
        // Listeners are attached in Start, and the events are raised with no null check, so they
        // need subscribers before the first click.
        UIEventListener.Get(playButton.gameObject).onClick += go =>
        {
            OnPlayClicked();
        };

        UIEventListener.Get(retryButton.gameObject).onClick += go =>
        {
            OnFinishClicked();
        };
    }

    private void UpdateUI()
    {
        // D2 pads each part to two digits, so 1h 5m 9s shows "01:05:09"; Hours drops whole days,
        // so 26 hours shows "02:00:00".
        string countdown = string.Format("{0:D2}:{1:D2}:{2:D2}", _timeSpan.Hours, _timeSpan.Minutes, _timeSpan.Seconds);
        countdownLabel.text = countdown;
    }

    public void SetData(bool canPlay, string rewardId, int retryPrice)
    {
        UpdateUI();
    }

    public void SetTimeSpan(System.TimeSpan timeSpan)
    {
        _timeSpan = timeSpan;
        UpdateUI();
    }
}
