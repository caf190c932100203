/*
 * Pairs an obstacle type and defender difficulty with a path string.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObstcalesPath
{
    public ObstacleType _Type;
    public DefenderDifficulty _Difficulty;
    public string _Path;
}
