using System;
using UnityEngine;

/// <summary>
/// The kicker: runs up to the ball for the scenario's kick type (its approach lasts _ApproachDuration seconds) and
/// tells when it reaches the ball; from then the flick kick may take over the ball it carries (animatedBallRoot).
/// </summary>
public class PrototypePlayer : MonoBehaviour
{
    public Transform animatedBallRoot;
    public float _ApproachDuration = 1f;

    public event Action<PrototypePlayer> OnApproachAnimationComplete;

    /// <summary>Back to the start of the run-up, with the ball; inStart begins the approach.</summary>
    public void ResetAndStart(KickType inKickType, bool inStart)
    {
        CancelInvoke("ApproachComplete");
        FlickKickTakeover(false);
        if (inStart)
        {
            Invoke("ApproachComplete", _ApproachDuration);
        }
    }

    /// <summary>The flick kick takes the ball over from the animation (the animated ball hides), or gives it back.</summary>
    public void FlickKickTakeover(bool inTakeover)
    {
        animatedBallRoot.gameObject.SetActive(!inTakeover);
    }

    private void ApproachComplete()
    {
        if (OnApproachAnimationComplete != null)
        {
            OnApproachAnimationComplete(this);
        }
    }
}
