using System;

/// <summary>
/// Tells listeners each shot's recorded score and its score range (1 to 3 stars).
/// </summary>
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
