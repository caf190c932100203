using System;
using UnityEngine;

/// <summary>
/// Runs a match: its scenarios one after another.
/// </summary>
public class MatchLogic : MonoBehaviour
{
    /// <summary>Raised when the match is torn down at its end.</summary>
    public static event Action OnDeinit;
}
