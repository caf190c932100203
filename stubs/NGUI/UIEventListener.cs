// Stand-in for NGUI's UIEventListener (modified: onClickBegin, raised when a press on the object begins): hands the
// object's OnPress and OnClick on to delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;
    public VoidDelegate onClickBegin;

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
        if (isPressed && onClickBegin != null)
        {
            onClickBegin(gameObject);
        }
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    public delegate void BoolDelegate(GameObject go, bool state);

    public BoolDelegate onPress;
}
