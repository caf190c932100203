// Stand-in for NGUI's UIWidget: the base of drawn widgets; keeps size, colour and alpha, and raises onRender each
// frame it is drawn (enabled and active).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public delegate void OnRenderCallback(Material mat);

    public int width = 100;
    public int height = 100;
    [SerializeField] protected Color mColor = Color.white;

    public OnRenderCallback onRender;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    /// <summary>Puts the widget on whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3((float)System.Math.Round(pos.x), (float)System.Math.Round(pos.y), (float)System.Math.Round(pos.z));
    }

    public void ResizeCollider()
    {
        NGUITools.UpdateWidgetCollider(gameObject);
    }

    protected virtual void LateUpdate()
    {
        if (onRender != null)
        {
            onRender(null);
        }
    }
}
