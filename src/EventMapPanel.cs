using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The special event's map: a button per match, in order; pressing one tells OnMatchButtonPressed its index.
/// Closing the map goes back to the main menu.
/// </summary>
public class EventMapPanel : GuiPanel
{
    public List<GameObject> _MatchButtons = new List<GameObject>();
    public GameObject _CloseButton;

    public event Action<int> OnMatchButtonPressed;

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < _MatchButtons.Count; i++)
        {
            int index = i;
            UIEventListener.Get(_MatchButtons[i]).onClick = button => OnMatchButtonPressed?.Invoke(index);
        }
        UIEventListener.Get(_CloseButton).onClick = button => HandleOnClose();
    }

    public void HandleOnClose()
    {
        Hide(true);
        EventManager.pIsEventOpened = false;
        GuiSingleton<UiDVMainMenu>.Instance.Show(true);
        GuiSingleton<UiTopBar>.Instance.Show(true);
    }
}
