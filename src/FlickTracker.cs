using System;
using UnityEngine;

/// <summary>
/// Tracks flicks on the screen: a touch the interface lets fall through (UserInput) starts a flick, each drag adds
/// the touch's point and the release completes it; FlickData measures its steps in inches through DPI.
/// </summary>
public static class FlickTracker
{
    private static FlickData sFlick;
    private static float sStartTime;

    /// <summary>Raised when a flick is released, with its points and duration.</summary>
    public static event Action<FlickData> OnFlickCompleted;

    static FlickTracker()
    {
        UserInput.OnPressEvent += Begin;
        UserInput.OnDragEvent += delta => AddPoint();
        UserInput.OnReleaseEvent += Complete;
    }

    /// <summary>
    /// Dots per inch of the screen.
    /// </summary>
    public static float DPI
    {
        get { return Screen.dpi; }
    }

    private static void Begin()
    {
        sFlick = new FlickData();
        sStartTime = Time.time;
        AddPoint();
    }

    private static void AddPoint()
    {
        if (sFlick != null)
        {
            Vector3 screen = UserInput.GetPosition();
            FlickDataPoint point = new FlickDataPoint(screen, new Vector3(screen.x / Screen.width, screen.y / Screen.height, 0f));
            sFlick.unfilteredDataPoints.Add(point);
            sFlick.dataPoints.Add(point);
        }
    }

    private static void Complete()
    {
        FlickData flick = sFlick;
        sFlick = null;
        if (flick != null)
        {
            flick.duration = Time.time - sStartTime;
            flick.isComplete = true;
            if (OnFlickCompleted != null)
            {
                OnFlickCompleted(flick);
            }
        }
    }
}
