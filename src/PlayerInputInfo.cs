/*
 * Input and ball vocabulary: curl force, ball motion, handedness, kick-impact phases and gesture
 * spline shapes.
 */
using UnityEngine;

public struct CurlData {
    public Vector2 curlForce;
}

public enum BallMotion {
    Static,
    Rolling,
    Bouncing,
    Airborne
}

public enum Hand {
    Left,
    Right,
    Ambidextrous
}

public enum FlickInterpState {
    Idle,
    PreKickImpact,
    PostKickImpact
}

public enum GesturePattern {
    None,
    DiamondSpline,
    DownHookSpline,
    GSpline,
    JSpline,
    LeftHookSpline,
    LoopSpline,
    NSpline,
    PSpline,
    RightSweepSpline,
    SpiralSpline,
    WSpline,
    ZSpline,
    /// <summary>
    /// Has value 13, one past ZSpline, so it equals the number of entries before it.
    /// </summary>
    NumGestures
}
