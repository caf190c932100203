// Stand-in for the FingerGestures input library: only its swipe directions, the eight that its swipe recogniser tells apart.
public static class FingerGestures
{
    public enum SwipeDirection
    {
        Right,
        UpperRightDiagonal,
        Up,
        UpperLeftDiagonal,
        Left,
        LowerLeftDiagonal,
        Down,
        LowerRightDiagonal,
    }
}
