// Stand-in for NGUI's TweenColor: tweens a colour (and the object's widget colour, when it has one).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private Color mValue = Color.white;

    public Color value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }
}
