/*
 * Converts screen pixels into UI units based on the UI root's active height. Start fills the
 * static scale and size fields that the static helpers read, so until it runs they use a scale of
 * 1 and zero sizes.
 */
using UnityEngine;

public class UIDisplay : MonoBehaviour
{
    public UIRoot root;

    public static float ScreenToUIScale = 1f;

    public static float ScreenWidth;

    public static float ScreenHeight;

    private void Start()
    {
        // Example: an activeHeight of 720 on a 1440-pixel screen gives 0.5, so a 2560-pixel-wide
        // screen becomes 1280 UI units.
        UIDisplay.ScreenToUIScale = (float)this.root.activeHeight / Screen.height;
        UIDisplay.ScreenWidth = Mathf.Ceil(Screen.width * UIDisplay.ScreenToUIScale);
        UIDisplay.ScreenHeight = Mathf.Ceil(Screen.height * UIDisplay.ScreenToUIScale);
    }

    public static Vector2 GetLastTouchPositionInUISpace()
    {
        Vector2 lastEventPosition = UICamera.lastEventPosition;
        lastEventPosition.x *= UIDisplay.ScreenToUIScale;
        lastEventPosition.y *= UIDisplay.ScreenToUIScale;
        // Moves the origin from the bottom-left corner to the screen centre; with the sizes above,
        // a touch at pixel (1280, 720) maps to (0, 0).
        lastEventPosition.x -= UIDisplay.ScreenWidth / 2f;
        lastEventPosition.y -= UIDisplay.ScreenHeight / 2f;
        return lastEventPosition;
    }

    public static Vector3 GetPositionInUISpace(Transform trans)
    {
        Vector3 vector = Vector3.zero;
        // Adds only local positions up to the root, so parent scale and rotation are not applied.
        while (trans != null)
        {
            vector += trans.localPosition;
            trans = trans.parent;
        }
        return vector;
    }
}
