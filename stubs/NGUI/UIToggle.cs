// Stand-in for NGUI's UIToggle (modified: the static pBlockEvents; while it is set UICamera holds clicks back from toggles): a click
// flips its value.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static bool pBlockEvents;

    [SerializeField] private bool mValue;

    public bool value
    {
        get { return mValue; }
        set { mValue = value; }
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}
