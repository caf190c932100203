using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds shot scenarios by match and scenario number among the career's matches, and draws a stage's scenarios in a
/// random order for a multiplayer match. Ready once StageManager has loaded the career.
/// </summary>
public class ScenarioManager
{
    public static ScenarioManager pInstance { get; internal set; }

    public bool IsReady()
    {
        return StageManager.Instance != null;
    }

    /// <summary>Every scenario of the stage's matches, shuffled.</summary>
    public List<MatchScenarioData> GetRandomScenarios(Stage inStage)
    {
        List<MatchScenarioData> scenarios = new List<MatchScenarioData>();
        foreach (MatchData match in StageManager.GetMatches(inStage))
        {
            for (int i = 0; i < match.scenarios.Count; i++)
            {
                scenarios.Insert(Random.Range(0, scenarios.Count + 1), new MatchScenarioData { MatchID = match.id, ScenarioID = i });
            }
        }
        return scenarios;
    }

    /// <summary>Null for an unknown match; an unknown scenario number throws.</summary>
    public ScenarioData GetScenarioData(MatchScenarioData inScenario)
    {
        MatchData match = System.Array.Find(StageManager.CareerMatches(), m => m.id == inScenario.MatchID);
        return match != null ? match.scenarios[inScenario.ScenarioID] : null;
    }
}
