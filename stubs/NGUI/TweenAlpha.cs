// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's widget; Begin starts one on an object.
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

    /// <summary>Tweens the object's alpha from its widget's current alpha to the given one over the duration.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.alpha : 1f;
        tween.to = alpha;
        tween.duration = duration;
        tween.ResetToBeginning();
        tween.enabled = true;
        return tween;
    }
}
