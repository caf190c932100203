// Stand-in for NGUI 2.x's UICheckbox: a click flips isChecked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }
}
