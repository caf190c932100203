using System;
using UnityEngine;

/// <summary>
/// Runs one scenario (a set-up shot situation) of a match: places the ball, readies the keeper, accepts one flick
/// while swipes are accepted, kicks, and counts the goal or the miss the goal decides. A goal scores by where it
/// went in (middle, between, corner) times the streak multiplier (2x from the third goal in a row, up to 5x), and
/// twice that with the golden ball. A miss with the Retake booster active is undone: the tally stays as it was.
/// </summary>
public class ScenarioLogic : MonoBehaviour
{
    public Countdown _Countdown;
    public GoalieController goalieController;
    public KickHandler _KickHandler;
    public Ball _Ball;
    public Goal _Goal;
    public PrototypePlayer player;
    public int[] _RangeScores = { 100, 200, 300 };

    private ScenarioData mScenario;
    private bool mAcceptingSwipes;
    private bool mShotInFlight;

    /// <summary>Raised when a scenario starts, with its name and whether it is the climax shot.</summary>
    public static event Action<string, bool> OnScenarioStart;
    public static event Action<bool> OnAcceptingSwipes;
    /// <summary>A goal: the scenario, the multiplier, the ball's screen point and the goal's score range.</summary>
    public static event Action<ScenarioLogic, float, Vector2, int> OnGoal;
    public static event Action<ScenarioLogic> OnMiss;

    /// <summary>The scenario is over: whether it was the climax shot and whether it was a goal.</summary>
    public event Action<ScenarioLogic, bool, bool> OnScenarioComplete;

    /// <summary>The last shot was a miss undone by the Retake booster: the match plays the scenario again.</summary>
    public bool pRetake { get; private set; }

    public KickHandler pKickHandler
    {
        get { return _KickHandler; }
    }

    public bool AcceptingSwipes
    {
        get { return mAcceptingSwipes; }
        set
        {
            mAcceptingSwipes = value;
            if (OnAcceptingSwipes != null)
            {
                OnAcceptingSwipes(value);
            }
        }
    }

    void Awake()
    {
        FlickTracker.OnFlickCompleted += HandleFlick;
        Goal.OnGoal += HandleGoal;
        Goal.OnMiss += HandleMiss;
    }

    void OnDestroy()
    {
        FlickTracker.OnFlickCompleted -= HandleFlick;
        Goal.OnGoal -= HandleGoal;
        Goal.OnMiss -= HandleMiss;
    }

    public void Begin(ScenarioData inScenario)
    {
        mScenario = inScenario;
        Rigidbody body = _Ball.GetComponent<Rigidbody>();
        body.isKinematic = true;
        _Ball.startPos = inScenario.ballPosition;
        _Ball.Reset();
        _KickHandler.transform.position = inScenario.playerPosition;
        goalieController.SetGoalieDifficulty(inScenario.goalieDifficulty);
        goalieController.ResetGoalie();
        if (OnScenarioStart != null)
        {
            OnScenarioStart(inScenario.name, inScenario.climax);
        }
        AcceptingSwipes = true;
    }

    /// <summary>The goals in a row so far.</summary>
    public int GetStreakBonus()
    {
        return StageManager.matchStateData.goalStreak;
    }

    private float GetMultiplier()
    {
        int streak = GetStreakBonus();
        return streak >= 3 ? Mathf.Min(streak - 1, 5) : 1f;
    }

    private void HandleFlick(FlickData inFlick)
    {
        Rigidbody body = _Ball.GetComponent<Rigidbody>();
        if (mAcceptingSwipes && mScenario != null && _KickHandler.Kick(inFlick, body, _Goal.pGoalLineZ))
        {
            AcceptingSwipes = false;
            mShotInFlight = true;
            _Goal.Watch(body);
            PowerupManager.Instance.ApplyEffects(_Ball.transform, _KickHandler.transform, _Goal.transform.position);
        }
    }

    private void HandleGoal(Rigidbody inBall)
    {
        if (!mShotInFlight)
        {
            return;
        }
        MatchStateData state = StageManager.matchStateData;
        pRetake = false;
        state.goals++;
        state.goalStreak++;
        Vector3 mouth = _Goal.transform.InverseTransformPoint(inBall.position);
        float spread = Mathf.Max(Mathf.Abs(mouth.x) / 3.66f, Mathf.Abs(mouth.y - 1.22f) / 1.22f);
        int range = spread < 0.4f ? 0 : spread < 0.75f ? 1 : 2;
        float multiplier = GetMultiplier();
        int score = (int)(_RangeScores[range] * multiplier * (PowerupManager.PowerupIsActive(PowerupType.GoldenBall) ? GoldenBall.SCORE_MULTIPLIER : 1f));
        state.score += score;
        SelneRa.CGDebug.Log("Goal: +" + score + ", score " + state.score, SelneRa.CGDebug.Mask.Gameplay);
        ScenarioScoreRecord.Record(score, range);
        state.Changed(MatchChangeType.Goal);
        if (OnGoal != null)
        {
            Camera cam = Camera.main;
            OnGoal(this, multiplier, cam != null ? (Vector2)cam.WorldToScreenPoint(inBall.position) : Vector2.zero, range);
        }
        Complete(true);
    }

    private void HandleMiss()
    {
        if (!mShotInFlight)
        {
            return;
        }
        MatchStateData state = StageManager.matchStateData;
        pRetake = PowerupManager.PowerupIsActive(PowerupType.Retake);
        if (pRetake)
        {
            QuestManager.Instance.OnMulliganDone();
        }
        else
        {
            state.misses++;
            state.goalStreak = 0;
        }
        SelneRa.CGDebug.Log((pRetake ? "Miss, retake" : "Miss") + ", score " + state.score, SelneRa.CGDebug.Mask.Gameplay);
        state.Changed(pRetake ? MatchChangeType.Mulligan : MatchChangeType.Miss);
        if (OnMiss != null)
        {
            OnMiss(this);
        }
        Complete(false);
    }

    private void Complete(bool inGoal)
    {
        mShotInFlight = false;
        if (OnScenarioComplete != null)
        {
            OnScenarioComplete(this, mScenario.climax, inGoal);
        }
    }
}
