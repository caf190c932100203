using UnityEngine;

/// <summary>
/// Watches how the game runs on the device.
/// </summary>
public static class QualityManager
{
    /// <summary>
    /// Frames per second, from the last frame's unscaled time.
    /// </summary>
    public static float pFrameRate
    {
        get
        {
            return Time.unscaledDeltaTime > 0 ? (float)System.Math.Round(1f / Time.unscaledDeltaTime) : 0;
        }
    }
}
