// Stand-in for FingerGestures' SwipeGesture: a finished swipe, as the nearest of the eight directions to its screen movement.
using UnityEngine;

public class SwipeGesture
{
    public FingerGestures.SwipeDirection Direction { get; private set; }

    public SwipeGesture(Vector2 move)
    {
        float angle = System.MathF.Atan2(move.y, move.x) * Mathf.Rad2Deg;
        Direction = (FingerGestures.SwipeDirection)(((int)System.MathF.Round(angle / 45f) + 8) % 8);
    }
}
