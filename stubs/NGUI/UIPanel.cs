// Stand-in for NGUI's UIPanel: holds widgets and clips them to a region (centre x, y, size z, w).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

    public Vector4 finalClipRegion
    {
        get { return baseClipRegion; }
    }
}
