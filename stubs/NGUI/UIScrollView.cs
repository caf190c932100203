// Stand-in for NGUI's UIScrollView: moves its content within the clipping panel on the same object.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }
}
