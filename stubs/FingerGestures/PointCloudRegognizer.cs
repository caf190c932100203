// Stand-in for FingerGestures' point-cloud recogniser (the game's spelling): holds the gesture templates, filled from
// its serialized data (the scene loads them from src/Resources/GestureTemplates.json).
using System.Collections.Generic;
using UnityEngine;

public class PointCloudRegognizer : MonoBehaviour
{
    public List<PointCloudGestureTemplate> Templates = new List<PointCloudGestureTemplate>();
}
