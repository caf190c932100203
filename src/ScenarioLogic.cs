using System;
using UnityEngine;

/// <summary>
/// Runs one scenario (a set-up shot situation) of a match.
/// </summary>
public class ScenarioLogic : MonoBehaviour
{
    /// <summary>Raised when a scenario starts, with its name and whether it is the climax shot.</summary>
    public static event Action<string, bool> OnScenarioStart;
}
