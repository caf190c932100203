using System;
using UnityEngine;

/// <summary>
/// Reads a completed flick as a kick: the ball goes where the camera's ray through the flick's last point meets the
/// goal's plane, and the flick's sideways bend gives the ball's curl. A flick too short, or not going up the
/// screen, is no kick.
/// </summary>
public class FlickInterpreter : MonoBehaviour
{
    public float _MinLengthInches = 0.2f;
    public float _CurlPerInch = 2f;

    public event Action<CurlData> OnCurlDataUpdated;

    public KickData Interpret(FlickData inFlick, float inGoalLineZ)
    {
        KickData kick = new KickData { flickData = inFlick };
        if (inFlick.dataPoints.Count < 2)
        {
            return kick;
        }
        Vector3 first = inFlick.FirstDataPoint.screenPos;
        Vector3 last = inFlick.LastScreenPos;
        Vector3 travel = last - first;
        kick.viewportHeading = inFlick.LastDataPoint.viewportPos - inFlick.FirstDataPoint.viewportPos;
        Ray ray = Camera.main.ScreenPointToRay(last);
        kick.isValid = travel.y > 0f && travel.magnitude / FlickTracker.DPI >= _MinLengthInches && ray.direction.z > 0f;
        if (!kick.isValid)
        {
            return kick;
        }
        kick.worldTarget = ray.origin + ray.direction * ((inGoalLineZ - ray.origin.z) / ray.direction.z);

        // The bend is how far the flick's middle point strays from the straight line, in inches (right is positive).
        Vector3 middle = inFlick.dataPoints[inFlick.dataPoints.Count / 2].screenPos - first;
        float bend = (middle.x * travel.y - middle.y * travel.x) / travel.magnitude / FlickTracker.DPI;
        if (OnCurlDataUpdated != null)
        {
            OnCurlDataUpdated(new CurlData { curlForce = new Vector2(bend * _CurlPerInch, 0f) });
        }
        return kick;
    }
}
