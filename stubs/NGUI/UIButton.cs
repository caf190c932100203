// Stand-in for NGUI's UIButton (modified: the static pBlockEvents, while it is set UICamera holds clicks back from
// buttons): a click runs its onClick delegates while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static bool pBlockEvents;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled { get; set; } = true;

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
}
