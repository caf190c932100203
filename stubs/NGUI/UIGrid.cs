// Stand-in for NGUI's UIGrid (modified: DelayedReposition, a Reposition at the end of the frame): lays its active
// children out in cells, in rows (Horizontal) or columns (Vertical) of maxPerLine cells.
using System.Collections;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        int x = 0;
        int y = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            child.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, 0f) : new Vector3(cellWidth * y, -cellHeight * x, 0f);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    public void DelayedReposition()
    {
        StartCoroutine(RepositionAtEndOfFrame());
    }

    private IEnumerator RepositionAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        Reposition();
    }

    /// <summary>Set to lay the children out on the next Update.</summary>
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}
