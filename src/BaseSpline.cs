using UnityEngine;

/// <summary>
/// Base of the game's splines; SplineUtil wraps positions along one by its wrap mode.
/// </summary>
public class BaseSpline : MonoBehaviour
{
    public enum SplineWrapMode
    {
        Once,
        Repeat,
        PingPong,
        Loop
    }
}
