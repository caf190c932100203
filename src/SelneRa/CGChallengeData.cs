using System;

namespace SelneRa
{
	/// <summary>
	/// A play-with-friends challenge: its id, the opponent, and when the opponent may be nudged (buzzed) again.
	/// </summary>
	[Serializable]
	public class CGChallengeData
	{
		public string ChallengeID;
		public string OpponentName;
		public DateTime BuzzExpireTime;

		public bool HasBuzzExpired()
		{
			return ServerTime.pCurrentTime >= BuzzExpireTime;
		}
	}
}
