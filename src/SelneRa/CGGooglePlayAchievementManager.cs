// Stands in for the Google Play Games achievements service (a sign-in service, not reached here): the steps of
// each incremental achievement are kept on this device, in PlayerPrefs.
using UnityEngine;

namespace SelneRa
{
	/// <summary>
	/// The game's Google Play achievements. Incremental ones count steps.
	/// </summary>
	public class CGGooglePlayAchievementManager
	{
		private const string mStepsKey = "GPGAchievementSteps_";

		private static CGGooglePlayAchievementManager mInstance;

		public static CGGooglePlayAchievementManager Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new CGGooglePlayAchievementManager();
				}
				return mInstance;
			}
		}

		public void IncrementAchievement(GoogleAchievementType inAchievement, int inSteps)
		{
			IncrementAchievement((int)inAchievement, inSteps);
		}

		public void IncrementAchievement(int inAchievementIndex, int inSteps)
		{
			int steps = PlayerPrefs.GetInt(mStepsKey + inAchievementIndex, 0) + inSteps;
			PlayerPrefs.SetInt(mStepsKey + inAchievementIndex, steps);
			CGDebug.Log("Achievement " + (GoogleAchievementType)inAchievementIndex + " at " + steps + " steps");
		}
	}
}
