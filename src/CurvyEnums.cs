/// <summary>
/// Option sets for splines: how out-of-range positions are clamped, how points are interpolated,
/// and how orientation and its twist are defined.
/// </summary>
public enum CurvyClamping {
    Clamp,
    Loop,
    PingPong
}

public enum CurvyInitialUpDefinition {
    ControlPoint,
    MinAxis
}

public enum CurvyInterpolation {
    Linear,
    CatmulRom,
    TCB,
    Bezier
}

public enum CurvyOrientation {
    None,
    Tangent,
    ControlPoints
}

public enum CurvyOrientationSwirl {
    None,
    Segment,
    Spline
}
