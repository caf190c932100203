using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelneRa
{
	/// <summary>
	/// The free-kick mini-game, with its data (retry cost, continue costs, reward cards) read from the shipped
	/// FreeKickMiniGameData.xml. The free kick is free when ready; the next one is ready FreeKickWaitTime seconds (game
	/// data config) after a go ends, and until then the mini-game's panel shows the retry cost and the countdown
	/// (OnActivateMiniGame, onMiniGameTimerUpdate) and Play costs RetryCost hard currency. A go plays a card picked at
	/// random as a FREEKICK match in "Single Player", one free kick a stage; a stage's Probability values are the
	/// chances of the shot going in and of the keeper saving it. A goal goes on to the next stage, and after the last
	/// one pays its Reward; a miss offers to shoot the stage again for its continue cost, else the go ends paying
	/// ConsolationPrecentage of the stage's reward. Then back to the main menu.
	/// </summary>
	public class FreeKickManager : Singleton<FreeKickManager>
	{
		public event Action<double> onMiniGameTimerUpdate;
		public event Action<bool> OnActivateMiniGame;

		public MiniGamePanel _MiniGamePanel;
		/// <summary>The free kick each stage shoots: the ball's and the kicker's spots.</summary>
		public ScenarioData _FreeKick = new ScenarioData { name = "FreeKick", kickType = KickType.FreeKick, ballPosition = new Vector3(0f, 0.11f, 0f), playerPosition = new Vector3(-0.5f, 0f, -1f) };

		private FreeKickMiniGameData mData;
		private FreeKickState mState;
		private MiniGameRewardData mCard;
		private MatchLogic mMatchLogic;

		void Awake()
		{
			RegisterSingleton(this);
			mData = Utilities.DeserializeFromXml<FreeKickMiniGameData>(Resources.Load<TextAsset>("FreeKickMiniGameData").text, "FreeKickMiniGameData", true);
		}

		void Start()
		{
			mMatchLogic = FindObjectOfType<MatchLogic>();
			mMatchLogic.scenarioLogic.OnScenarioComplete += HandleShotEnded;
			ScenarioLogic.OnScenarioStart += HandleShotStart;
			_MiniGamePanel.OnClickPlay += Play;
		}

		void OnDestroy()
		{
			ScenarioLogic.OnScenarioStart -= HandleShotStart;
		}

		/// <summary>Between goes: READY once the wait is over, else the countdown to it.</summary>
		void Update()
		{
			if (mState > FreeKickState.READY)
			{
				return;
			}
			double left = (UserData.pInstance.FreeKickReadyTime - ServerTime.pCurrentTime).TotalSeconds;
			mState = left > 0 ? FreeKickState.NONE : FreeKickState.READY;
			if (OnActivateMiniGame != null)
			{
				OnActivateMiniGame(left > 0);
			}
			if (left > 0 && onMiniGameTimerUpdate != null)
			{
				onMiniGameTimerUpdate(left);
			}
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

		/// <summary>Starts a go: free when the free kick is ready, else for the retry cost (refused without enough).</summary>
		public void Play()
		{
			if (mState > FreeKickState.READY || mState == FreeKickState.NONE && !Pay(CurrencyType.HardCurrency, mData.RetryCost))
			{
				return;
			}
			mCard = mData.MiniGameCard[UnityEngine.Random.Range(0, mData.MiniGameCard.Count)];
			MatchData match = ScriptableObject.CreateInstance<MatchData>();
			match.id = -1;
			match.type = MatchData.Type.FREEKICK;
			match.scenarios = mCard.StageData.ConvertAll(s => _FreeKick);
			StageManager.SetCustomMatchData(match);
			mState = FreeKickState.READY_TO_PLAY;
			_MiniGamePanel.Hide();
			BullyFSM.pInstance.ChangeState(States.SinglePlayer);
		}

		/// <summary>A stage's shot starts: its chances decide beforehand whether the keeper saves it.</summary>
		private void HandleShotStart(string inName, bool inClimax)
		{
			if (mState <= FreeKickState.READY)
			{
				return;
			}
			int stage = StageManager.matchStateData.currentScenario;
			List<int> chances = mCard.StageData[stage].Probability;
			bool goesIn = UnityEngine.Random.Range(0, chances[0] + chances[1]) < chances[0];
			mState = goesIn ? FreeKickState.PRE_WON : FreeKickState.PRE_MISS;
			mMatchLogic.scenarioLogic.goalieController.SetSave(!goesIn);
			CGDebug.Log("FreeKick: stage " + (stage + 1) + " of " + mCard.StageData.Count + ", " + mState, CGDebug.Mask.Gameplay);
		}

		private void HandleShotEnded(ScenarioLogic inScenario, bool inClimax, bool inGoal)
		{
			if (mState <= FreeKickState.READY)
			{
				return;
			}
			int index = StageManager.matchStateData.currentScenario;
			MiniGameStageData stage = mCard.StageData[index];
			if (inGoal && index < mCard.StageData.Count - 1)
			{
				mState = FreeKickState.NEXT_FREEKICK;
				return;
			}
			// The go, not the match, decides what follows the last goal or a miss.
			mMatchLogic.CancelInvoke("MoveToNextScenario");
			if (inGoal)
			{
				mState = FreeKickState.COMPLETED;
				EndGo(stage, 1f);
				return;
			}
			mState = FreeKickState.MISSED;
			MiniGameContinueCost cost = mData.ContinueCost[Math.Min(index, mData.ContinueCost.Count - 1)];
			GuiManager.Instance.ShowPurchaseConfirmation(Localization.Get("freekick_continue"), cost.Cost, () =>
			{
				if (Pay(cost.CurrencyType, cost.Cost))
				{
					mMatchLogic.scenarioLogic.Begin(_FreeKick);
				}
				else
				{
					EndGo(stage, mData.ConsolationPrecentage);
				}
			}, () => EndGo(stage, mData.ConsolationPrecentage));
		}

		/// <summary>Pays the given share of the stage's reward, starts the wait for the next free kick and goes back to the main menu.</summary>
		private void EndGo(MiniGameStageData inStage, float inShare)
		{
			int reward = (int)Math.Round(inStage.Reward * inShare);
			UserData.pInstance.FreeKickReadyTime = ServerTime.pCurrentTime.AddSeconds(GameDataConfig.GetInt("FreeKickWaitTime", 14400));
			UserData.AddCurrency(inStage.Type, reward);
			CGDebug.Log("FreeKick: " + mState + ", +" + reward + " " + inStage.Type, CGDebug.Mask.Gameplay);
			mMatchLogic.scenarioLogic.goalieController.SetSave(null);
			mState = FreeKickState.NONE;
			BullyFSM.pInstance.ChangeState(States.MainMenu);
		}

		/// <summary>Takes the cost; refused (false) without enough, opening the purchase panel as the game's other purchases do.</summary>
		private static bool Pay(CurrencyType inType, int inCost)
		{
			if ((inType == CurrencyType.HardCurrency ? UserData.pInstance.HardCurrency : UserData.pInstance.SoftCurrency) < inCost)
			{
				PurchaseManager.Instance.ShowPurchaseUI(inType);
				return false;
			}
			UserData.SubtractCurrency(inType, inCost);
			return true;
		}
	}
}
