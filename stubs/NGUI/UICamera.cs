// Stand-in for NGUI's UICamera: turns the pointer (mouse or a single touch) into OnPress, OnDrag and OnClick sent to the
// touched object: the topmost enabled collider of this camera's interface tree under the pointer, else fallThrough.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    private const float mClickThreshold = 10f;

    public static GameObject fallThrough;
    public static Vector2 lastEventPosition;

    private GameObject mPressed;
    private Vector2 mPressPosition;
    private bool mDragged;

    void Update()
    {
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            lastEventPosition = mPressPosition = pos;
            mDragged = false;
            mPressed = Raycast(pos) ?? fallThrough;
            Notify(mPressed, "OnPress", true);
        }
        else if (Input.GetMouseButton(0) && pos != lastEventPosition)
        {
            Vector2 delta = pos - lastEventPosition;
            lastEventPosition = pos;
            mDragged |= (pos - mPressPosition).magnitude > mClickThreshold;
            Notify(mPressed, "OnDrag", delta);
        }
        if (Input.GetMouseButtonUp(0))
        {
            lastEventPosition = pos;
            Notify(mPressed, "OnPress", false);
            if (!mDragged)
            {
                Notify(mPressed, "OnClick", null);
            }
            mPressed = null;
        }
    }

    private GameObject Raycast(Vector2 pos)
    {
        Camera cam = GetComponent<Camera>();
        GameObject hit = null;
        foreach (BoxCollider box in transform.root.GetComponentsInChildren<BoxCollider>())
        {
            Vector3 min = cam.WorldToScreenPoint(box.bounds.center - box.bounds.extents);
            Vector3 max = cam.WorldToScreenPoint(box.bounds.center + box.bounds.extents);
            if (box.enabled && pos.x >= Mathf.Min(min.x, max.x) && pos.x <= Mathf.Max(min.x, max.x) && pos.y >= Mathf.Min(min.y, max.y) && pos.y <= Mathf.Max(min.y, max.y))
            {
                hit = box.gameObject;
            }
        }
        return hit;
    }

    /// <summary>Sends an event to an active object, none to a disabled button; clicks on buttons and toggles are held back
    /// while they block events.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy || go.GetComponent<UIButton>() != null && !go.GetComponent<UIButton>().isEnabled)
        {
            return;
        }
        if (funcName == "OnClick" && (UIButton.pBlockEvents && go.GetComponent<UIButton>() != null || UIToggle.pBlockEvents && go.GetComponent<UIToggle>() != null))
        {
            return;
        }
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
