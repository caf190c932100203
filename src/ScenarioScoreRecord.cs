using System;

/// <summary>Tells the score a goal earned and the goal's score range (0: the middle, 2: the corners).</summary>
public static class ScenarioScoreRecord
{
    public static event Action<int, int> OnScoreRecorded;

    public static void Record(int inScore, int inScoreRange)
    {
        if (OnScoreRecorded != null)
        {
            OnScoreRecorded(inScore, inScoreRange);
        }
    }
}
