// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's widget.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}
