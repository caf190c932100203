using UnityEngine;

/// <summary>
/// As a struct, copies are independent, but every copy shares the same FlickData instance.
/// </summary>
public struct KickData
{
    // FLICK INFORMATION
    public FlickData flickData;

    // FINAL DATA
    public bool isValid;

    // FINAL DATA IN WORLDSPACE COORDINATES
    // (where Vector3.zero is the center of the world)
    public Vector3 worldTarget;

    // FINAL DATA IN VIEWPORT COORDINATES
    // (in this case, we do not need Z)
    // (uses lower left as (0,0) and uppper right as (1,1) )
    // (does NOT include Z value)
    public Vector2 viewportHeading;

    /// <summary>
    /// Formatting flickData calls FlickData.ToString, which throws when that flick has no points.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[KickData]\nFlickData:\n{0}\n\nIsValid:{1}\nworldTarget:{2}\nviewportHeading:{3}\n\n\n",
            flickData, isValid, worldTarget, viewportHeading);
    }
}
