using System;
using System.Collections.Generic;
using UnityEngine;
public class ShotFeedbackPanel : GuiPanel 
{
    /// <summary>
    /// Streak counts at which the streak label is shown; when empty, any streak above 1 shows it.
    /// </summary>
    public List<int> _DisplayInARow = new List<int>() { 3, 5, 10 };

    public List<PowerUpIconDetail> _PowerUpSprites = new List<PowerUpIconDetail>();
    /// <summary>
    /// The label for the number of Goals scored in a row
    /// </summary>
    public UILabel streakCountLabel;

    /// <summary>
    /// The UILabel that displays the appropriate "you did it" text
    /// </summary>
    public UILabel goalLabel;

    /// <summary>
    /// The gameobject that houses the goal label and goal streak labels
    /// </summary>
    public GameObject successObject;

    /// <summary>
    /// The gameobject that houses the goal streak labels
    /// </summary>
    public GameObject streakObject;

    /// <summary>
    /// The Star image that is used for the score of value 1
    /// </summary>
    public Texture _Star_1;

    /// <summary>
    /// The Star image that is used for the Score of value 2
    /// </summary>
    public Texture _Star_2;

    /// <summary>
    /// The Star image that is used for the Score of value 3
    /// </summary>
    public Texture _Star_3;

    public GameObject _Particles;
    /// <summary>
    /// The miss label
    /// </summary>
    public UILabel missLabel;

    public CGWidget _PowerUpActivatedWidget;

    /// <summary>
    /// This label indicates the score that the ball gets in every successful shot
    /// </summary>
    public UILabel scoreLabel;

    private UITweener[] successAnims,
		missAnims, mPowerUpactivateAnims;

    private Vector3 _initialPosition;
    private static Vector3 mParticlePosition = Vector3.zero;

    /// <summary>
    /// The streak text. First Variable indicates Streak count, second indicates options available for that streak count
    /// </summary>
    string[,] _streakText;

    /// <summary>
    /// The miss text.
    /// </summary>
    string[] mMissText;

	bool mClimaxActivated;
	static int mMultiplier;

    public static Vector3 pParticlePosition
    {
        get { return mParticlePosition; }
    }
    ScoreParticles3D mScoreParticles;
    protected override void OnDestroy()
    {
        base.OnDestroy();
        MatchLogic.OnClimaxActivated -= HandleOnClimaxActivated;
    }
    protected override void Awake()
    {
        successAnims = successObject.GetComponents<UITweener>();
		missAnims = missLabel.gameObject.GetComponents<UITweener>();
		// This handler is removed in OnDestroy.
		MatchLogic.OnClimaxActivated += HandleOnClimaxActivated;

        if(mScoreParticles == null)
        {
            mScoreParticles = Utilities.Instantiate<ScoreParticles3D>(_Particles, "ScoreParticles", null);
        }
        if (_PowerUpActivatedWidget != null)
        {
            mPowerUpactivateAnims = _PowerUpActivatedWidget.gameObject.GetComponents<UITweener>();
        }
        _initialPosition = transform.localPosition;

        // Rows are streak lengths 1 to 10 and columns are three random variants; streaks beyond 10
        // use the last row.
        _streakText = new string[,]{
            {"goal", "goal", "goal"},
            {"keep_it_going", "way_to_go", "sweet"},
            {"greatGoing", "sweet", "keep_it_going"},
            {"fantastic", "amazing", "unbelievable"},
            {"excellent", "unbelievable", "marvelous"},
            {"incredible", "marvelous", "beautiful"},
            {"beautiful", "amazeballs", "incredible"},
            {"unreal", "unbelievable", "killin_it"},
            {"amazeballs", "killin_it", "extraordinary"},
            {"perfection", "perfection", "perfection"}
        };

        mMissText = new string[] {
            "miss",
            "tryAgain",
            "oops"
        };
    }

	public void OnEnable()
	{
        // Score particles are not subscribed in tutorial matches; the same check in OnDisable
        // keeps subscribe and unsubscribe paired, unless the match type changes in between.
        if (StageManager.CurrentMatchType != MatchData.Type.FTUE)
        {
            ScenarioScoreRecord.OnScoreRecorded += HandleOnScore;
        }
	}

	public void OnDisable()
	{
		mClimaxActivated = false;
        if (StageManager.CurrentMatchType != MatchData.Type.FTUE)
        {
            ScenarioScoreRecord.OnScoreRecorded -= HandleOnScore;
        }
    }

	void HandleOnClimaxActivated(bool obj)
	{
		mClimaxActivated = obj;

        if (mClimaxActivated == true)
        {
            TutorialManager.Instance.StartTutorial("TutorialClimax");
        }
    }

    void HandleOnPowerUpActivated(PowerupType inType)
    {
        if(_PowerUpActivatedWidget != null && !mClimaxActivated)
        {
            _PowerUpActivatedWidget.gameObject.SetActive(true);
            PowerUpIconDetail activationType = GetActivationDetail(inType);
            _PowerUpActivatedWidget.SetSprite(activationType._SpriteName);
        }

        if (!mClimaxActivated && mPowerUpactivateAnims != null && mPowerUpactivateAnims.Length > 0)
        {
            for (int i = 0; i < mPowerUpactivateAnims.Length; i++)
            {
                UITweener anim = mPowerUpactivateAnims[i];
                if (anim != null)
                {
                    anim.ResetToBeginning();
                    anim.Play(true);
                }
            }
        }
    }

    private PowerUpIconDetail GetActivationDetail(PowerupType inType)
    {
        return _PowerUpSprites.Find(p => p._Type == inType);
    }

    /// <summary>
    /// Call when power up animation is finished
    /// </summary>
    public void HandleOnPowerUpAnimFinished()
    {
        if (_PowerUpActivatedWidget != null)
        {
            _PowerUpActivatedWidget.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles the event that occurs when the Player makes a goal.
    /// </summary>
    public void HandleOnGoal()
	{
        // During the climax only the analytics event is sent, and no feedback is shown; the
        // bonus-complete event is sent only when the stage match info is empty and not null.
        if (mClimaxActivated == true)
        {
            if (StageManager.CurrentStageMatchInfo != null && StageManager.CurrentStageMatchInfo.Length == 0)
            {
                 SelneRa.CGAnalyticsManager.SendFunnelEvent(SelneRa.CGAnalyticEventsData.pInstance._GameProgressFunnel, "level1_bonus_complete");
            }
            return;
        }

        if(StageManager.CurrentMatchType == MatchData.Type.FREEKICK)
        {
            return;
        }

        int goalCount = StageManager.matchStateData.goalStreak;

        if (_PowerUpActivatedWidget != null)
        {
            _PowerUpActivatedWidget.gameObject.SetActive(false);
        }

        if (streakObject != null)
        {
            if (_DisplayInARow != null
              && _DisplayInARow.Count > 0)
            {
                streakObject.SetActive(_DisplayInARow.Contains(goalCount));
            }
            else
            {
                streakObject.SetActive(goalCount > 1);
            }            
        }

        if (streakCountLabel != null)
        {
            streakCountLabel.text = goalCount.ToString();
        }

        goalLabel.text = Localization.Get(GetStreakText());

        successObject.SetActive(true);

        if(successAnims != null)
        {
            // Odd streak counts, or a visible streak label, replay the success tweens; for example
            // streak 4 plays them only if 4 is in _DisplayInARow.
            if (goalCount % 2 != 0 || (streakObject != null && streakObject.activeInHierarchy))
            {
                for(int i = 0; i < successAnims.Length; i++)
                {
                    var anim = successAnims[i];
                    anim.ResetToBeginning();
                    anim.Play(true);
                };
            }
        }
	}

    /// <summary>
    /// This only stores the position and multiplier; the next HandleOnScore uses them, so this must
    /// be called before the score is recorded.
    /// </summary>
    public static void ShowScoreParticleAtPosition(Vector3 inPosition, int inMultiplier)
    {
        mParticlePosition = inPosition;
        mMultiplier = inMultiplier;
    }
    
    /// <summary>
    /// Handles the event that occurs when the goal's success animation has finished playing.
    /// </summary>
    public void HandleOnSuccessAnimFinished()
	{
        successObject.SetActive(false);
    }

    /// <summary>
    /// Handles the event that occurs when the player misses a goal.
    /// </summary>
    public void HandleOnMiss()
	{
        // Unlike the keyed overload, this one stays silent during the climax and in free-kick
        // matches.
        if (mClimaxActivated == true || StageManager.CurrentMatchType == MatchData.Type.FREEKICK)
        {
            return;
        }
        if (_PowerUpActivatedWidget != null)
        {
            _PowerUpActivatedWidget.gameObject.SetActive(false);
        }

        if (missLabel != null)
        {
            missLabel.gameObject.SetActive(true);

            missLabel.text = Localization.Get(GetMissText());
        } 
        if (missAnims != null && missAnims.Length > 0)
        {
            for (int i = 0; i < missAnims.Length; i++)
            {
                var anim = missAnims[i];
                anim.ResetToBeginning();
                anim.Play(true);
            }
        } 
    }

    /// <summary>
    /// Handles the event that occurs when the player misses a goal.
    /// </summary>
    public void HandleOnMiss(string inMissKey)
    {
        if (_PowerUpActivatedWidget != null)
        {
            _PowerUpActivatedWidget.gameObject.SetActive(false);
        }

        if (missLabel != null)
        {
            missLabel.gameObject.SetActive(true);

            missLabel.text = Localization.Get(inMissKey);
        }
        if (missAnims != null && missAnims.Length > 0)
        {
            for (int i = 0; i < missAnims.Length; i++)
            {
                var anim = missAnims[i];
                anim.ResetToBeginning();
                anim.Play(true);
            }
        }
    }
    /// <summary>
    /// Handles the event that occurs when the miss animation has finished playing.
    /// </summary>
    public void HandleOnMissAnimFinished()
	{
		missLabel.gameObject.SetActive(false);
	}

    private string GetStreakText()
    {
        if (_streakText != null)
        {
            // The row is clamped to the last one, so streaks beyond 10 use it. Example: streak 12
            // gives index 9.
            int streakCountIndex = Mathf.Clamp(StageManager.matchStateData.goalStreak - 1, 0, _streakText.GetLength(0) - 1);
            streakCountIndex %= 10;
            int randValue = UnityEngine.Random.Range(0, 3);

            return _streakText[streakCountIndex, randValue];
        }

        return string.Empty;
    }

    public void HandleOnScore(int newScore, int inScoreRange)
    {
        if (_Particles != null
            && newScore > 0
            && StageManager.CurrentMatchType != MatchData.Type.FREEKICK)
        {
            GameObject go = null;

            if(mScoreParticles == null)
            {
                go = Instantiate<GameObject>(_Particles);
                mScoreParticles = go.GetComponent<ScoreParticles3D>();
            }
            else
            {
                go = mScoreParticles.gameObject;
            }

            if (go != null)
            {
                go.transform.position = mParticlePosition;
                go.transform.rotation = Quaternion.identity;
                go.gameObject.SetActive(true);
                if(mScoreParticles != null)
                {
                    // The star texture is null for ranges outside 1 to 3.
                    mScoreParticles.SetValues(newScore, mMultiplier, "Baloon", GetStarTexture(inScoreRange), false, inScoreRange);
                }
            }
        }
    }

    private Texture GetStarTexture(int inRange)
    {
        if (inRange == 1)
        {
            return _Star_1;
        }
        else if (inRange == 2)
        {
            return _Star_2;
        }
        else if (inRange == 3)
        {
            return _Star_3;
        }
        return null;
    }

    public override void Update()
    {
        base.Update();
        // The position is pinned every frame to undo any movement from tweens or parents.
        transform.localPosition = _initialPosition;
    }

    public void Deinit()
    {
        successObject.SetActive(false);
        missLabel.gameObject.SetActive(false);
    }

    private string GetMissText()
    {
        if (mMissText != null)
        {
            int missTextIndex = UnityEngine.Random.Range(0, mMissText.Length);

            return mMissText[missTextIndex];
        }

        return "miss";
    }
}
