/*
 * A GuiPanel that does nothing extra when it is shown.
 */
using UnityEngine;

public class GenericGuiPanel : GuiPanel
{
    override protected void OnShown()
    {

    }
}
