using System;
using UnityEngine;

/// <summary>
/// Runs a match: after the countdown, its scenarios one after another. A round whose objectives are met moves the
/// quest to the next round; after the last scenario the match is won when every round's objectives are met, and it
/// earns its balls: completion (won), perfection (won without a miss) and score (won at the score target). A career
/// match's result is saved. A miss undone by the Retake booster plays the same scenario again. In a turn-based match
/// the turn manager moves on to the next scenario.
/// </summary>
public class MatchLogic : MonoBehaviour
{
    public ScenarioLogic scenarioLogic;
    public float _NextScenarioDelay = 1.5f;

    private MatchData mMatch;

    /// <summary>Raised when the match is torn down at its end.</summary>
    public static event Action OnDeinit;
    /// <summary>True when the climax (power) shot starts, false when it is over.</summary>
    public static event Action<bool> OnClimaxActivated;

    public bool pIsWon { get; private set; }

    public bool[] pBalls { get; private set; }

    void Awake()
    {
        scenarioLogic._Countdown.OnCountDownDone += StartScenario;
        scenarioLogic.OnScenarioComplete += HandleScenarioComplete;
    }

    /// <summary>Starts the match with the quest the level names (none for a match the quest file does not list).</summary>
    public void Initialize(MatchData inMatch, string inLevelName)
    {
        mMatch = inMatch;
        StageManager.matchStateData.Reset(inMatch.scenarios.Count);
        QuestManager.Instance.HandleOnLevelReady(inLevelName);
        scenarioLogic._Countdown.StartCountDown();
    }

    public void MoveToNextScenario()
    {
        if (QuestManager.Instance.CanStartNextRound())
        {
            QuestManager.Instance.StartNextRound();
        }
        if (++StageManager.matchStateData.currentScenario < mMatch.scenarios.Count)
        {
            StartScenario();
        }
        else
        {
            EndMatch();
        }
    }

    private void StartScenario()
    {
        ScenarioData scenario = mMatch.scenarios[StageManager.matchStateData.currentScenario];
        if (scenario.climax && OnClimaxActivated != null)
        {
            OnClimaxActivated(true);
        }
        scenarioLogic.Begin(scenario);
    }

    private void HandleScenarioComplete(ScenarioLogic inScenario, bool inClimaxShot, bool inGoal)
    {
        if (inClimaxShot && OnClimaxActivated != null)
        {
            OnClimaxActivated(false);
        }
        if (mMatch.type != MatchData.Type.TurnBasedMultiplayer)
        {
            Invoke(inScenario.pRetake ? "StartScenario" : "MoveToNextScenario", _NextScenarioDelay);
        }
    }

    private void EndMatch()
    {
        MatchStateData state = StageManager.matchStateData;
        int target = StageManager.Instance.GetMatchBallHighScoreTarget();
        pIsWon = QuestManager.Instance.IsQuestComplete();
        pBalls = new bool[(int)MatchBall.NumMatchBalls];
        pBalls[(int)MatchBall.Completion] = pIsWon;
        pBalls[(int)MatchBall.Perfection] = pIsWon && state.misses == 0;
        pBalls[(int)MatchBall.Score] = pIsWon && target > 0 && state.score >= target;
        StageManager.Instance.SaveMatchResult(mMatch, state.score, pBalls);
        if (OnDeinit != null)
        {
            OnDeinit();
        }
    }
}
