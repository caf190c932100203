/*
 * Holds the sampled screen and viewport positions of one flick and derives values from them when
 * asked: the last step's screen movement divided by FlickTracker.DPI, a heading from the first
 * point to the centroid, and the last viewport step. Every derived value reads dataPoints;
 * unfilteredDataPoints is only counted in ToString. Both lists are public, and nothing here fills
 * them. The heading is cached, and the cache notices changes only through the list count.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlickDataPoint
{
    public Vector3 screenPos;
    public Vector3 viewportPos;

    public FlickDataPoint(Vector3 screenPos, Vector3 viewportPos)
    {
        this.screenPos = screenPos;
        this.viewportPos = viewportPos;
    }

    public override string ToString()
    {
        return string.Format("[FlickDataPoint]\n    -  screenPos: {0}\n    -  viewportPos: {1}", screenPos, viewportPos);
    }
}

// ---------------------------------------------------------------------------
// Flick DATA CLASS
// ---------------------------------------------------------------------------

public class FlickData
{
    // PUBLIC VARIABLES
    // ---------------------------------------------------------------------------

    // THE POSITIONAL DATA
    public List<FlickDataPoint> unfilteredDataPoints = new List<FlickDataPoint>();
    public List<FlickDataPoint> dataPoints = new List<FlickDataPoint>();

    // FOR CONTINUE FEATURE
    public int numNewDataPointsSinceLastContinue = 0;

    // WHEN FLICK IS COMPLETED
    public float duration = 0;
    public bool isComplete = false;

    // PRIVATE VARIABLES FOR CACHING
    float lastDataPointsCount_ScreenHeading = 0;

    // PRIVATE COMPUTATION VARIABLES
    // ---------------------------------------------------------------------------

    // VECTORS FOR THIS FLICK
    Vector3? _screenHeading = null;
    /// <summary>
    /// Equals -1 on an empty list, so LastScreenPos, FirstDataPoint and LastDataPoint throw without
    /// points; check HasData first.
    /// </summary>
    public int LastIndex => dataPoints.Count - 1;

    public Vector3 LastScreenPos => dataPoints[LastIndex].screenPos;

    // ---------------------------------------------------------------------------
    // Basic checks
    public bool HasData
    {
        get
        {
            return dataPoints != null && dataPoints.Count > 0;
        }
    }
    public FlickDataPoint FirstDataPoint => dataPoints[0];
    public FlickDataPoint LastDataPoint => dataPoints[LastIndex];

    // ---------------------------------------------------------------------------

    // Distance computations
    public Vector2 LastScreenInches
    {
        get
        {
            try
            {
                // With fewer than two points, the index Count - 2 is negative and the indexer
                // throws, so the catch returns zero. The cast to Vector2 drops z before the
                // division.
                return (Vector2)(LastScreenPos - dataPoints[dataPoints.Count - 2].screenPos) / FlickTracker.DPI;
            }
            catch
            {
                return Vector2.zero;
            }
        }
    }


    // ---------------------------------------------------------------------------

    // Vector computations
    public Vector3 ScreenHeading{
        get{
            // cached value (only calculated when requested)
            // as this is a moderately expensive calculation
            if( _screenHeading == null || lastDataPointsCount_ScreenHeading != dataPoints.Count )
            {
                Vector3 screenCentroid = Vector3.zero;

                lastDataPointsCount_ScreenHeading = dataPoints.Count;

                // first calculate the screen center
                foreach(FlickDataPoint dataPoint in dataPoints )
                {
                    screenCentroid += dataPoint.screenPos;
                }
                screenCentroid /= dataPoints.Count;
                // Example: points (0,0), (2,0), (4,0) give centroid (2,0), so the heading is
                // (2,0). With no points, dataPoints[0] throws.
                _screenHeading = screenCentroid - dataPoints[0].screenPos;
            }

            return _screenHeading.Value;
        }
    }
     

    /// <summary>
    /// Returns zero with fewer than two points; otherwise it is the step between the last two
    /// viewport positions, with no DPI scaling.
    /// </summary>
    public Vector3 LastViewportDelta => dataPoints.Count >= 2 ? dataPoints[dataPoints.Count - 1].viewportPos - dataPoints[dataPoints.Count - 2].viewportPos : Vector3.zero;

    // ---------------------------------------------------------------------------

    public override string ToString()
    {
        return string.Format("[FlickData:\nDataPoints={0}\nRawDataPoints={1}\nFirstDataPoint={3}\nLastDataPoint={4}\nLastScreenInches={5}\nScreenHeading={6}\nLastViewportDelta={7}]",
            dataPoints.Count, unfilteredDataPoints.Count, HasData, FirstDataPoint, LastDataPoint, LastScreenInches, ScreenHeading, LastViewportDelta);
    }
}
