using System;
using UnityEngine;

/// <summary>A defender of a shot scenario, placed as an offset from the scenario's world origin.</summary>
[Serializable]
public class DefenderData
{
    public Vector3 position;
}
