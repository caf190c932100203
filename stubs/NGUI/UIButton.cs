// Stand-in for NGUI's UIButton (modified: the static pBlockEvents, while it is set UICamera holds clicks back from
// buttons).
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static bool pBlockEvents;
}
