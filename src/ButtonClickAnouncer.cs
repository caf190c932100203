/*
 * Relays this object's click to any OnPress subscribers and shows or hides the label and
 * background together; Awake falls back to the required UIButton when none is assigned.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UIButton))]
public class ButtonClickAnouncer : MonoBehaviour
{
    public UIButton button;
    public UILabel label;
    public UISprite bg;

    void Awake()
    {
        if(button == null)
        {
            button = GetComponent<UIButton>();
        }
    }

    void OnClick()
    {
        // With no subscribers the click is simply dropped.
        if(OnPress != null)
        {
            OnPress();
        }
    }

    public void Enable()
    {
        label.enabled = true;
        bg.enabled = true;
    }

    public void Disable()
    {
        label.enabled = false;
        bg.enabled = false;
    }

    public event Action OnPress;
}
