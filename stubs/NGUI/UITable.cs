// Stand-in for NGUI's UITable (modified: DelayedReposition, a Reposition at the end of the frame that then calls
// back): stacks its active children downwards by their widgets' heights.
using System;
using System.Collections;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public Vector2 padding = Vector2.zero;

    public void Reposition()
    {
        float y = 0f;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(padding.x, y - padding.y, 0f);
                UIWidget widget = child.GetComponent<UIWidget>();
                y -= (widget != null ? widget.height : 0f) + padding.y * 2f;
            }
        }
    }

    public void DelayedReposition(Action onDone)
    {
        StartCoroutine(RepositionAtEndOfFrame(onDone));
    }

    private IEnumerator RepositionAtEndOfFrame(Action onDone)
    {
        yield return new WaitForEndOfFrame();
        Reposition();
        if (onDone != null)
        {
            onDone();
        }
    }
}
