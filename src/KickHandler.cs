using System;
using UnityEngine;

/// <summary>
/// Turns a flick into the kick of the ball: the interpreter gives the target on the goal's plane, and the ball is
/// sent on the arc that reaches it in a flight time set by the flick's speed (a faster flick, a quicker shot).
/// The curl limits bound the bend a networked ball (BallTracker) is given.
/// </summary>
public class KickHandler : MonoBehaviour
{
    public FlickInterpreter _FlickInterpreter;
    public float curlMaxForceX = 1f;
    public float curlMaxForceY = 1f;
    public float curlRampDownDuration = 2f;
    public float _FlightInches = 1.5f;
    public Vector2 _FlightTimeRange = new Vector2(0.5f, 1.2f);

    public event Action<KickData> OnKickDataReady;
    public event Action<Vector3> OnKickImpactApplied;

    public FlickInterpreter TheFlickInterpreter
    {
        get { return _FlickInterpreter; }
    }

    /// <summary>Kicks the ball toward the goal line's plane; false when the flick is no kick.</summary>
    public bool Kick(FlickData inFlick, Rigidbody inBall, float inGoalLineZ)
    {
        KickData kick = _FlickInterpreter.Interpret(inFlick, inGoalLineZ);
        if (!kick.isValid)
        {
            return false;
        }
        if (OnKickDataReady != null)
        {
            OnKickDataReady(kick);
        }
        float inchesPerSecond = (inFlick.LastScreenPos - inFlick.FirstDataPoint.screenPos).magnitude / FlickTracker.DPI / Mathf.Max(inFlick.duration, 0.01f);
        float flightTime = Mathf.Clamp(_FlightInches / inchesPerSecond, _FlightTimeRange.x, _FlightTimeRange.y);
        Vector3 velocity = (kick.worldTarget - inBall.position) / flightTime - Physics.gravity * (0.5f * flightTime);
        inBall.isKinematic = false;
        inBall.velocity = velocity;
        if (OnKickImpactApplied != null)
        {
            OnKickImpactApplied(velocity);
        }
        return true;
    }
}
