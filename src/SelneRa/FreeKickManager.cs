using System;
using UnityEngine;

namespace SelneRa
{
	/// <summary>
	/// The free-kick mini-game's data (retry cost, reward cards), read from the shipped FreeKickMiniGameData.xml. It
	/// tells the mini-game's panel when the game becomes active (OnActivateMiniGame) and the seconds left until the
	/// next free kick (onMiniGameTimerUpdate).
	/// </summary>
	public class FreeKickManager : Singleton<FreeKickManager>
	{
		public event Action<double> onMiniGameTimerUpdate;
		public event Action<bool> OnActivateMiniGame;

		private FreeKickMiniGameData mData;

		void Awake()
		{
			RegisterSingleton(this);
			mData = Utilities.DeserializeFromXml<FreeKickMiniGameData>(Resources.Load<TextAsset>("FreeKickMiniGameData").text, "FreeKickMiniGameData", true);
		}

		public int GetRetryCost()
		{
			return mData.RetryCost;
		}

		/// <summary>The largest reward of any card's stages.</summary>
		public int GetMaximumReward()
		{
			int max = 0;
			foreach (MiniGameRewardData card in mData.MiniGameCard)
			{
				foreach (MiniGameStageData stage in card.StageData)
				{
					max = Math.Max(max, stage.Reward);
				}
			}
			return max;
		}
	}
}
