using System;

/// <summary>
/// The running tally of the match being played (StageManager.matchStateData): one object for the whole game, so
/// listeners of OnChange stay subscribed from match to match; each goal, miss or retake is told through OnChange.
/// </summary>
public class MatchStateData
{
    public event Action<MatchChangeType> OnChange;

    public int goals;
    public int goalStreak;
    public int misses;
    public int score;
    public int currentScenario;
    public int ScenariosPerMatch;

    public void Reset(int inScenarios)
    {
        goals = goalStreak = misses = score = currentScenario = 0;
        ScenariosPerMatch = inScenarios;
        Changed(MatchChangeType.Empty);
    }

    public void Changed(MatchChangeType inChange)
    {
        if (OnChange != null)
        {
            OnChange(inChange);
        }
    }
}
