using System;
using UnityEngine;

/// <summary>
/// The panel before a map match: Play starts it, Close goes back to the map; either hides the panel.
/// </summary>
public class PreLevelPanel : GuiPanel
{
    public GameObject _PlayButton;
    public GameObject _CloseButton;

    public event Action OnPlayPressed;
    public event Action OnClosePressed;

    protected override void Awake()
    {
        base.Awake();
        UIEventListener.Get(_PlayButton).onClick = button =>
        {
            Hide(true);
            OnPlayPressed?.Invoke();
        };
        UIEventListener.Get(_CloseButton).onClick = button =>
        {
            Hide(true);
            OnClosePressed?.Invoke();
        };
    }
}
