using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The layout of a shot: where the kicker and the ball stand (offsets from the scenario's world origin), the ball's
/// yaw in degrees and the defenders.
/// </summary>
[Serializable]
public class ShotScenarioData
{
    public Vector3 playerPosition;
    public Vector3 ballPosition;
    public float ballDirection;
    public List<DefenderData> defenders = new List<DefenderData>();
}
