// Stand-in for NGUI's UITweener (modified: ResetTween): while enabled, moves its factor from 0 to 1 over duration
// (scaled time, after delay), applies it, and at the end runs onFinished, sends callWhenFinished to eventReceiver
// and disables itself.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private float mStartTime = -1f;

    /// <summary>Sets the tween back to its start, so that it plays again from the beginning when enabled.</summary>
    public void ResetToBeginning()
    {
        mStartTime = -1f;
        mFactor = 0f;
    }

    /// <summary>Rewinds and shows the start value at once.</summary>
    public void ResetTween()
    {
        ResetToBeginning();
        OnUpdate(0f, false);
    }

    void Update()
    {
        if (mStartTime < 0f)
        {
            mStartTime = Time.time + delay;
        }
        if (Time.time < mStartTime)
        {
            return;
        }
        mFactor = duration > 0f ? Mathf.Clamp01((Time.time - mStartTime) / duration) : 1f;
        OnUpdate(mFactor, mFactor >= 1f);
        if (mFactor >= 1f)
        {
            mStartTime = -1f;
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Plays the tween from where it stands (only forward tweens are used).</summary>
    public void Play(bool forward)
    {
        enabled = true;
    }
}
