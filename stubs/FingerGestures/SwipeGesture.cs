// Stand-in for FingerGestures' SwipeGesture: a finished swipe, its screen movement and the nearest of the eight directions.
using UnityEngine;

public class SwipeGesture
{
    public Vector2 Move { get; private set; }

    public FingerGestures.SwipeDirection Direction { get; private set; }

    public SwipeGesture(Vector2 move)
    {
        Move = move;
        float angle = System.MathF.Atan2(move.y, move.x) * Mathf.Rad2Deg;
        Direction = (FingerGestures.SwipeDirection)(((int)System.MathF.Round(angle / 45f) + 8) % 8);
    }
}
