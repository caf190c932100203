// Stand-in for NGUI's UIScrollView: moves its content within the clipping panel on the same object.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    private Vector3 mMoved;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        mMoved += relative;
    }

    /// <summary>Scrolls back to the start of the content.</summary>
    public void ResetPosition()
    {
        transform.localPosition -= mMoved;
        mMoved = Vector3.zero;
    }
}
