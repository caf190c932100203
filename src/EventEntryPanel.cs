using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The special event's entry panel, shown until the player first enters the event: Play and Close call back the
/// one who showed it; while the event's bundles download it shows how far they are.
/// </summary>
public class EventEntryPanel : GuiPanel
{
    public GameObject _PlayButton;
    public GameObject _CloseButton;
    public UILabel _ProgressLabel;

    private Action mOnPlay;
    private Action mOnClose;

    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(_PlayButton).onClick = button => mOnPlay?.Invoke();
        UIEventListener.Get(_CloseButton).onClick = button =>
        {
            Hide(true);
            mOnClose?.Invoke();
        };
    }

    public void ShowEntryPanel(Action inOnPlay, Action inOnClose)
    {
        mOnPlay = inOnPlay;
        mOnClose = inOnClose;
        _ProgressLabel.text = string.Empty;
        Show(true);
    }

    /// <summary>The download progress of the bundles (0 to 1 each), shown as one percentage.</summary>
    public void SetAssetLoadProgress(Dictionary<string, float> inProgress)
    {
        _ProgressLabel.text = (int)(inProgress.Values.Average() * 100f) + "%";
    }
}
