using UnityEngine;

/// <summary>
/// Tracks flicks on the screen; FlickData measures its steps in inches through DPI.
/// </summary>
public static class FlickTracker
{
    /// <summary>
    /// Dots per inch of the screen.
    /// </summary>
    public static float DPI
    {
        get { return Screen.dpi; }
    }
}
