// Stand-in for FingerGestures' PointCloudGestureTemplate: a named shape, its points in order (in interface units).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PointCloudGestureTemplate
{
    public string name;
    public List<Vector2> Points = new List<Vector2>();
}
