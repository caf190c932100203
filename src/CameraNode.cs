/*
 * Serializable camera keyframe holding a position, rotation, optional look-at point and in and out
 * easing curves with their durations; the name is fixed at construction and only readable
 * afterwards.
 */
using UnityEngine;

[System.Serializable]
public class CameraNode
{
    public bool useGlobalCurves = false;
    public bool lookAtTarget = false;
    public Vector3 lookAtTargetPosition = Vector3.zero;
    public Vector3 position = Vector3.zero;
    public Quaternion rotation = Quaternion.identity;
    public AnimationCurve inCurve;
    public AnimationCurve outCurve;
    public float inTime = 0;
    public float outTime = 0;

    [SerializeField] private string _name = string.Empty;

    public CameraNode(string name)
    {
        position = Vector3.zero;
        rotation = Quaternion.identity;
        _name = name;
    }

    public string name
    {
        get
        {
            return _name;
        }
    }

    /// <summary>
    /// Converts on every access, so values read back are the normalized equivalent of what was set,
    /// e.g. setting (0, 370, 0) reads as (0, 10, 0).
    /// </summary>
    public Vector3 euler
    {
        get
        {
            return rotation.eulerAngles;
        }
        set
        {
            rotation = Quaternion.Euler(value);
        }
    }
}
