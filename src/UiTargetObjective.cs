/*
 * Drives an in-match objectives panel with up to three slots, each showing how many goals, score
 * points, stars or collectible items are still needed, plus a counting-up score label and a
 * three-stage progress bar. SetObjectives decides which kind goes in which slot: goals first, then
 * score, then stars, with collectibles filling whatever is left. It also records each slot's
 * target. UpdateObjectives later redraws every slot from QuestManager's live counts using the same
 * kind flags, so the two must keep the same slot layout. Goals, scenario completion and mulligans
 * feed into UpdateUI, item pickups into UpdateObjectives, and UpdateUI also starts the score
 * count-up that Update plays out frame by frame. Event subscriptions come in pairs: Start with
 * OnDestroy, OnEnable with OnDisable, and OnShown with OnHidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiTargetObjective : GuiPanel
{
    public ScenarioLogic _ScenarioLogic;
    /// <summary>
    /// _Objectives holds the slot widgets and _ObjectiveComplete the matching done markers, both
    /// indexed by slot 0 to 2; every slot index in this class refers into these lists.
    /// </summary>
    public Objectives _TableObjectives;

    /// <summary>
    /// One template star per slot; OnStarsShown clones the entry at the stars slot's index, so the
    /// array needs at least that index plus one entries.
    /// </summary>
    public Anim3D[] _ObjIncrementalStar;
    public CGWidget _StreakBonusWidget;
    public CGWidget _RoundWiget;
    public UIGrid _GridObjective;
    /// <summary>
    /// Grid cell width applied in Start, and only on 3:4 screens.
    /// </summary>
    public int _CellWidth;

    /// <summary>
    /// Seconds between a power-shot event and the widget being activated or deactivated.
    /// </summary>
    public float _PowerShotWidgetDelay = 0.5f;
    /// <summary>
    /// Seconds between successive star clones in OnStarsShown.
    /// </summary>
    public float _IncrementalStarsDelay = 0.3f;

    public string _ShowAnimName;
    public string _HideAnimName;

    /// <summary>
    /// Streak-bonus sprites chosen by SetStreakBonusSprite: a streak of 3 uses the 2x sprite, and
    /// so on up to a streak of 6 for 5x; anything above 6 uses the combo sprite.
    /// </summary>
    public string _2xSpriteName = string.Empty;
    public string _3xSpriteName = string.Empty;
    public string _4xSpriteName = string.Empty;
    public string _5xSpriteName = string.Empty;
    public string _ComboSpritename = string.Empty;
    public string _ComboAnimName = string.Empty;

    /// <summary>
    /// Score the count-up in Update starts from; each UpdateUI call sets it to the previous target.
    /// </summary>
    private int mIncrementalScore = -1;
    public UILabel _Score;
    public UILabel _IncrementalScore;
    public UILabel _TitlePanel;
    public UISprite _ObjectiveFiller1;
    public UISprite _ObjectiveFiller2;
    public UISprite _ObjectiveFiller3;
    /// <summary>
    /// True when no count-up is running; UpdateUI clears it and records the start time, and Update
    /// sets it again once the window has passed.
    /// </summary>
    private bool mShowIncrementUI = true;

    public UIProgressBar _Bar;
    public string _TitleText = "target";

    public CGWidget _PowerShot;

    /// <summary>
    /// Remaining count per slot. OnGoal and OnCollect decrement these, but UpdateObjectives
    /// overwrites them from QuestManager for goal, stars and collectible slots; for a score slot it
    /// keeps the target score instead.
    /// </summary>
    private int mObjective_1;
    private int mObjective_2;
    private int mObjective_3;
    /// <summary>
    /// Number of star clones OnStarsShown still has to spawn; it counts down to 0.
    /// </summary>
    private int mStarsCollected;

    //Required for animating once the score has reached 0;
    private bool mObjective_1_Completed;
    private bool mObjective_2_Completed;
    private bool mObjective_3_Completed;

    /// <summary>
    /// Which objective kinds this level has. Together they fix the slot layout, and
    /// UpdateObjectives, OnAnimDone, OnStarCollected, OnStarsShown and the tutorial handler all
    /// rebuild slot indices from them.
    /// </summary>
    private bool mIsGoalObjective;
    private bool mIsScoreObjective;
    private bool mIsStarsObjective;
    private bool mIsCollectibleObjective;

    /// <summary>
    /// Collectible type held by each slot, or NONE when the slot holds goals, score or stars;
    /// OnCollect matches picked-up items against these.
    /// </summary>
    private CollectibleType mObjective_1_Type;
    private CollectibleType mObjective_2_Type;
    private CollectibleType mObjective_3_Type;

    /// <summary>
    /// Target each slot started with; 0 marks the slot as unused, and UpdateObjectives then hides
    /// it.
    /// </summary>
    private int mObjective_1_initialVal;
    private int mObjective_2_initialVal;
    private int mObjective_3_initialVal;

    /**********************
	*    PROGRESS BAR
	**********************/
    public CGWidget _FirstBallWidget;
    /// <summary>
    /// The completed-ball widgets pop in as the bar passes each third and pop out in ResetShields.
    /// </summary>
    public CGWidget _FirstBallCompletedWidget;
    public CGWidget _SecondBall;
    public CGWidget _SecondBallCompleted;
    public CGWidget _ThirdBall;
    public CGWidget _ThirdBallCompleted;

    /// <summary>
    /// Score thresholds from QuestManager; only the last entry is read, as the score that fills the
    /// bar.
    /// </summary>
    private List<int> mBallScoreRange;
    private int mCurrentScore;
    /// <summary>
    /// Time.time when the current score count-up started, not a length.
    /// </summary>
    private float mDuration;
    /// <summary>
    /// Length of the score count-up in seconds.
    /// </summary>
    public float _ScoreTimer = 1.0f;

    public string _GoalSpriteName = "PrizeSignedBallSmall";
    public string _ScoreSpriteName = "Pele";
    public string _StartsSpriteName = "3-yellowBallIcon-MEDIUM";
    public int _IncrementalValue = 10;

    /// <summary>
    /// Value passed to OnStarCollected when P is pressed in Update.
    /// </summary>
    public int _Stars = 3;

    /// <summary>
    /// Subscribes to match state changes while the panel is shown, so a mulligan refreshes the
    /// score and objectives.
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();
        StageManager.matchStateData.OnChange += OnMulliganDone;
    }

    protected override void OnHidden()
    {
        base.OnHidden();
        // Skips unsubscribing when the StageManager instance is already gone.
        if (StageManager.Instance != null)
        {
            StageManager.matchStateData.OnChange -= OnMulliganDone;
        }
    }

    /// <summary>
    /// Runs once, after the first OnEnable. It hooks long-lived events that OnDestroy removes,
    /// sizes the grid, draws the UI with pop animations allowed and shows the three ball markers.
    /// </summary>
    private void Start()
    {
        Singleton<TutorialManager>.Instance.OnTutorialStarted += HandleOnTutorialStarted;
        Singleton<TutorialManager>.Instance.OnTutorialFinsihed += HandleOnTutorialFinished;
        UiObjectivePanel.OnObjectiveUIClosed += HandleOnObjectiveUIClosed;
        _ScenarioLogic.OnScenarioComplete += HandleOnScenarioComplete;
        if (MobileUtilities.IsScreen3_4())
        {
            _GridObjective.cellWidth = _CellWidth;
        }

        // The grid is only repositioned while this panel is active in the hierarchy; SetEnabled
        // and SetObjectives use the same check.
        if (gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            _GridObjective.DelayedReposition();
        }

        // Draws score, bar and slots from QuestManager's current values; with inPlayAnims true, a
        // slot already at 0 plays its pop.
        UpdateUI(true);

        if (_FirstBallWidget != null) _FirstBallWidget.SetVisibility(true);
        if (_SecondBall != null) _SecondBall.SetVisibility(true);
        if (_ThirdBall != null) _ThirdBall.SetVisibility(true);


        HideObjectives();
    }

    /// <summary>
    /// Removes exactly the four handlers Start added.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Singleton<TutorialManager>.Instance.OnTutorialStarted -= HandleOnTutorialStarted;
        Singleton<TutorialManager>.Instance.OnTutorialFinsihed -= HandleOnTutorialFinished;
        UiObjectivePanel.OnObjectiveUIClosed -= HandleOnObjectiveUIClosed;
        _ScenarioLogic.OnScenarioComplete -= HandleOnScenarioComplete;
    }

    /// <summary>
    /// At the end of a scenario, a climax shot sends the power-shot widget its Out animation and
    /// hides it after _PowerShotWidgetDelay. Every completion then refreshes the score and
    /// objectives without pop animations.
    /// </summary>
    private void HandleOnScenarioComplete(ScenarioLogic sl, bool inClimaxShot, bool inGoal)
    {
        if (inClimaxShot && _PowerShot != null)
        {
            // SendMessage reaches only components on the widget's own object, and
            // DontRequireReceiver keeps it silent when none of them has Play.
            _PowerShot.SendMessage("Play", "Out", SendMessageOptions.DontRequireReceiver);
            StartCoroutine(DisablePowerShot());
        }
        UpdateUI();
    }

    /// <summary>
    /// Checks for null again after the wait, because a Unity object destroyed in the meantime
    /// compares equal to null.
    /// </summary>
    private IEnumerator DisablePowerShot()
    {
        yield return new WaitForSeconds(_PowerShotWidgetDelay);
        if (_PowerShot != null)
        {
            _PowerShot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only a true status does anything. Deactivation of the widget happens in
    /// HandleOnScenarioComplete and SetObjectives.
    /// </summary>
    public void HandleOnClimaxActivated(bool inStatus)
    {
        if (inStatus)
        {
            StartCoroutine(EnablePowerShotWidget(inStatus));
        }
    }

    private IEnumerator EnablePowerShotWidget(bool inStatus)
    {
        yield return new WaitForSeconds(_PowerShotWidgetDelay);
        if (_PowerShot != null)
        {
            _PowerShot.gameObject.SetActive(inStatus);
            // BroadcastMessage also reaches child objects, so every Play receiver under the widget
            // starts BonusIn.
            _PowerShot.BroadcastMessage("Play", "BonusIn", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void HideObjectives()
    {
    }

    private void HandleOnObjectiveUIClosed()
    {
    }

    /// <summary>
    /// Runs each time the panel becomes active. It hides the streak widget, writes the localized
    /// title followed by " :", hooks per-match events and redraws the slots without animations.
    /// </summary>
    void OnEnable()
    {
        if (_StreakBonusWidget != null)
        {
            _StreakBonusWidget.gameObject.SetActive(false);
        }

        if (_TitlePanel != null)
        {
            _TitlePanel.text = Localization.Get(_TitleText) + " :";
        }

        // These four are removed in OnDisable, so events arriving while the panel is inactive are
        // not seen.
        QuestManager.Instance.OnItemCollect += OnCollect;
        Goal.OnGoal += OnGoal;
        Goal.OnMiss += HandleMiss;
        MatchLogic.OnDeinit += HandleOnMatchEnded;

        _GridObjective.DelayedReposition();

        UpdateObjectives();
    }

    void OnDisable()
    {
        // For a plain C# event, removing a handler that StopGoalUpdates already removed does
        // nothing, so the order of the two calls does not matter.
        QuestManager.Instance.OnItemCollect -= OnCollect;
        Goal.OnGoal -= OnGoal;
        Goal.OnMiss -= HandleMiss;
        MatchLogic.OnDeinit -= HandleOnMatchEnded;
    }

    /// <summary>
    /// When the match is torn down, goals stop reaching this panel, so late goals no longer change
    /// slot 0 or the bar.
    /// </summary>
    private void HandleOnMatchEnded()
    {
        StopGoalUpdates();
    }

    void StopGoalUpdates()
    {
        HideObjectives();
        Goal.OnGoal -= OnGoal;
    }

    /// <summary>
    /// Shows or hides one object, then repositions the grid so the remaining slots close up, but
    /// only while the panel is active.
    /// </summary>
    public void SetEnabled(GameObject inObj, bool inStatus)
    {
        if (inObj != null)
        {
            inObj.SetActive(inStatus);
        }
        if (gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            _GridObjective.DelayedReposition();
        }
    }

    /// <summary>
    /// Assigns objective kinds to the three slots in fixed priority: goals, then score, then stars,
    /// then collectibles from inData in list order, stopping at three. Example: 3 goals, no score,
    /// 2 stars and inData [A:5, B:4] give slot 0 goals, slot 1 stars and slot 2 A, and B is not
    /// shown. Each slot's target, type and initial value are stored alongside its sprite, and
    /// UpdateUI(true) at the end draws the result.
    /// </summary>
    public void SetObjectives(int inGoals, int inScores, int inStarsCollected, List<QuestCollectData> inData)
    {
        // The kind flags and completion flags are cleared so a repeated call starts from a fresh
        // layout.
        mIsGoalObjective = false;
        mIsScoreObjective = false;
        mIsStarsObjective = false;
        // If the panel was inactive and its parents are active, this runs OnEnable at once, and
        // that UpdateObjectives still sees the previous slot setup; the UpdateUI(true) at the end
        // redraws with the new one.
        gameObject.SetActive(true);
        mObjective_1_Completed = false;
        mObjective_2_Completed = false;
        mObjective_3_Completed = false;

        // Counts the objectives with a positive target, starting at -1 so the result is the count
        // minus one; goals plus one collectible give 1.
        int tmpObjCnt = -1;
        if (inGoals > 0)
        {
            tmpObjCnt++;
        }
        if (inScores > 0)
        {
            tmpObjCnt++;
        }
        if (inStarsCollected > 0)
        {
            tmpObjCnt++;
        }
        foreach (QuestCollectData data in inData)
        {
            if (data._CollectCount > 0)
            {
                tmpObjCnt++;
            }
        }
        // The power-shot widget starts hidden; HandleOnClimaxActivated shows it later.
        if (_PowerShot != null)
        {
            _PowerShot.gameObject.SetActive(false);
        }

        if (_RoundWiget != null)
        {
            // Shown only on round-based levels; the label is one-based, so round 0 reads 1.
            _RoundWiget.gameObject.SetActive(QuestManager.Instance.IsRoundBasedLevel());
            _RoundWiget.SetText((StageManager.pCurrentRound + 1).ToString());
        }

        // Slots not holding a collectible keep NONE, so OnCollect only counts items against
        // collectible slots.
        mObjective_3_Type = mObjective_2_Type = mObjective_1_Type = CollectibleType.NONE;

        mObjective_1_initialVal = mObjective_2_initialVal = mObjective_3_initialVal = 0;

        mBallScoreRange = QuestManager.Instance.GetBallRange();

        // Each branch below puts the first kind present into slot 0 and nests the following kinds
        // into slots 1 and 2. Collectible entries are taken by position without checking their
        // count, so an entry with _CollectCount 0 leaves its slot's initial value at 0, and
        // UpdateObjectives then hides that slot.
        if (inGoals > 0)
        {
            //SHOWS GOALS IN OBJECTIVE 1 BOX
            mObjective_1 = inGoals;
            mObjective_1_initialVal = inGoals;
            mIsGoalObjective = true;
            SetGoalObjective(tmpObjCnt, 0);
            if (inScores > 0)
            {
                //SHOWS SCORES IN OBJECTIVE 2 BOX
                mIsScoreObjective = true;
                mObjective_2 = inScores;
                mObjective_2_initialVal = inScores;
                SetScoresObjective(1);
                if (inStarsCollected > 0)
                {
                    //SHOWS STARS COLLECTED IN OBJECTIVE 3 BOX
                    mIsStarsObjective = true;
                    mObjective_3 = inStarsCollected;
                    mObjective_3_initialVal = inStarsCollected;
                    SetStarsCollectedObjective(tmpObjCnt, 2);
                }
                else if (inData != null && inData.Count > 0)
                {
                    //SHOWS COLLCTIBLES IN OBJECTIVE 3 BOX
                    mIsCollectibleObjective = true;
                    mObjective_3 = inData[0]._CollectCount;
                    mObjective_3_Type = inData[0]._Type;
                    mObjective_3_initialVal = inData[0]._CollectCount;
                    SetCollectablesObjective(tmpObjCnt, 2, inData[0]._Type);
                }

            }
            else if (inStarsCollected > 0)
            {
                //SHOWS STARS COLLECTED IN OBJECTIVE 2 BOX
                mIsStarsObjective = true;
                mObjective_2 = inStarsCollected;
                mObjective_2_initialVal = inStarsCollected;
                SetStarsCollectedObjective(tmpObjCnt, 1);
                if (inData != null && inData.Count > 0)
                {
                    //SHOWS COLLCTIBLES IN OBJECTIVE 3 BOX
                    mIsCollectibleObjective = true;
                    mObjective_3 = inData[0]._CollectCount;
                    mObjective_3_Type = inData[0]._Type;
                    mObjective_3_initialVal = inData[0]._CollectCount;
                    SetCollectablesObjective(tmpObjCnt, 2, inData[0]._Type);
                }
            }
            else if (inData != null && inData.Count > 0)
            {
                //SHOWS COLLECTIBLES IN OBJECTIVE 2 BOX
                mIsCollectibleObjective = true;
                mObjective_2_Type = inData[0]._Type;
                mObjective_2 = inData[0]._CollectCount;
                mObjective_2_initialVal = inData[0]._CollectCount;
                SetCollectablesObjective(tmpObjCnt, 1, inData[0]._Type);
                // With only goals and collectibles, up to two collectibles fit, in slots 1 and 2.
                if (inData.Count > 1)
                {
                    //SHOWS COLLCTIBLES IN OBJECTIVE 3 BOX
                    mIsCollectibleObjective = true;
                    mObjective_3_Type = inData[1]._Type;
                    mObjective_3 = inData[1]._CollectCount;
                    mObjective_3_initialVal = inData[1]._CollectCount;
                    SetCollectablesObjective(tmpObjCnt, 2, inData[1]._Type);
                }

            }
        }
        else if (inScores > 0)
        {
            mIsScoreObjective = true;
            //SHOWS SCORES IN OBJECTIVE 1 BOX
            mObjective_1 = inScores;
            mObjective_1_initialVal = inScores;
            SetScoresObjective(0);
            if (inStarsCollected > 0)
            {
                //SHOWS STARS COLLECTED IN OBJECTIVE 2 BOX
                mIsStarsObjective = true;
                mObjective_2 = inStarsCollected;
                mObjective_2_initialVal = inStarsCollected;
                SetStarsCollectedObjective(tmpObjCnt, 1);
                if (inData != null && inData.Count > 0)
                {
                    //SHOWS COLLCTIBLES IN OBJECTIVE 3 BOX
                    mIsCollectibleObjective = true;
                    mObjective_3_Type = inData[0]._Type;
                    mObjective_3 = inData[0]._CollectCount;
                    mObjective_3_initialVal = inData[0]._CollectCount;
                    SetCollectablesObjective(tmpObjCnt, 2, inData[0]._Type);
                }
            }
            else if (inData != null && inData.Count > 0)
            {
                //SHOWS COLLECTIBLES IN OBJECTIVE 2 BOX
                mIsCollectibleObjective = true;
                mObjective_2_Type = inData[0]._Type;
                mObjective_2 = inData[0]._CollectCount;
                mObjective_2_initialVal = inData[0]._CollectCount;
                SetCollectablesObjective(tmpObjCnt, 1, inData[0]._Type);
                if (inData.Count > 1)
                {

                    mObjective_3_Type = inData[1]._Type;
                    mObjective_3 = inData[1]._CollectCount;
                    mObjective_3_initialVal = inData[1]._CollectCount;
                    SetCollectablesObjective(tmpObjCnt, 2, inData[1]._Type);
                }

            }
        }
        else if (inStarsCollected > 0)
        {
            mIsStarsObjective = true;
            mObjective_1 = inStarsCollected;
            mObjective_1_initialVal = inStarsCollected;
            SetStarsCollectedObjective(tmpObjCnt, 0);
            if (inData != null && inData.Count > 0)
            {
                //SHOWS COLLECTIBLES IN OBJECTIVE 2 BOX
                mIsCollectibleObjective = true;
                mObjective_2_Type = inData[0]._Type;
                mObjective_2 = inData[0]._CollectCount;
                mObjective_2_initialVal = inData[0]._CollectCount;
                SetCollectablesObjective(tmpObjCnt, 1, inData[0]._Type);
                if (inData.Count > 1)
                {
                    mObjective_3_Type = inData[1]._Type;
                    mObjective_3 = inData[1]._CollectCount;
                    mObjective_3_initialVal = inData[1]._CollectCount;
                    SetCollectablesObjective(tmpObjCnt, 2, inData[1]._Type);
                }
            }

        }
        else if (inData != null && inData.Count > 0)
        {
            //SHOWS COLLECTIBLES IN OBJECTIVE 1 BOX
            mObjective_1_Type = inData[0]._Type;
            // With only collectibles, up to three entries fill all slots. mIsCollectibleObjective
            // is not set in this branch, and UpdateObjectives reaches these slots through its
            // fallback branches.
            mObjective_1 = inData[0]._CollectCount;
            mObjective_1_initialVal = inData[0]._CollectCount;
            SetCollectablesObjective(tmpObjCnt, 0, inData[0]._Type);
            //SHOWS COLLECTIBLES IN OBJECTIVE 2 BOX
            if (inData.Count > 1)
            {
                mObjective_2_Type = inData[1]._Type;
                mObjective_2 = inData[1]._CollectCount;
                mObjective_2_initialVal = inData[1]._CollectCount;
                SetCollectablesObjective(tmpObjCnt, 1, inData[1]._Type);

            }
            //SHOWS COLLECTIBLES IN OBJECTIVE 3 BOX
            if (inData.Count > 2)
            {
                mObjective_3_Type = inData[2]._Type;
                mObjective_3 = inData[2]._CollectCount;
                mObjective_3_initialVal = inData[2]._CollectCount;
                SetCollectablesObjective(tmpObjCnt, 2, inData[2]._Type);
            }

        }

        if (gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            _GridObjective.DelayedReposition();
        }

        UpdateUI(true);
    }

    /// <summary>
    /// Plays the score count-up. While less than _ScoreTimer seconds have passed since mDuration,
    /// the label shows a lerp from mIncrementalScore to mCurrentScore. Example: a start at 10.0,
    /// _ScoreTimer 1 and a change from 100 to 500 give a weight of 0.25 at 10.25, so the label
    /// reads 0200. Once the window ends, the final score is written once and the next UpdateUI may
    /// start a new count-up.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (Time.time < _ScoreTimer + mDuration)
        {
            float value = Time.time - mDuration;
            float weight = value / _ScoreTimer;
            // The 0000 format pads to at least four digits, so 42 shows as 0042.
            _Score.text = Mathf.Lerp(mIncrementalScore, mCurrentScore, weight).ToString("0000");
        }
        else if (!mShowIncrementUI)
        {
            mShowIncrementUI = true;
            mIncrementalScore = mCurrentScore;
            _Score.text = mIncrementalScore.ToString("0000");

        }
        // Pressing P reports _Stars collected stars, which plays the stars slot's collect
        // animation if stars remain.
        if (Input.GetKeyDown(KeyCode.P))
        {
            OnStarCollected(_Stars);
        }
    }

    /// <summary>
    /// Plays Collect on slot 0, 1 or 2; any other index, such as the -1 used when there is no stars
    /// objective, does nothing.
    /// </summary>
    private void PlayCollectAnimation(int inObjIdx)
    {
        switch (inObjIdx)
        {
            case 0: PlayAnimation(_TableObjectives._Objectives[0]._Sprite.gameObject, "Collect"); break;
            case 1: PlayAnimation(_TableObjectives._Objectives[1]._Sprite.gameObject, "Collect"); break;
            case 2: PlayAnimation(_TableObjectives._Objectives[2]._Sprite.gameObject, "Collect"); break;
        }
    }

    /// <summary>
    /// When a Stars animation ends, the stars slot plays Collect. The slot index follows
    /// SetObjectives' layout: 2 when both goals and score come first, 1 when one of them does, 0
    /// otherwise, and -1 without a stars objective.
    /// </summary>
    protected override void OnAnimDone(Anim3D anim3D, string inAnimName)
    {
        base.OnAnimDone(anim3D, inAnimName);
        if (inAnimName.Equals("Stars"))
        {
            int tmpObjIdx = -1;
            if (mIsStarsObjective)
            {
                if (mIsGoalObjective && mIsScoreObjective) { tmpObjIdx = 2; }
                else if (mIsGoalObjective || mIsScoreObjective) { tmpObjIdx = 1; }
                else { tmpObjIdx = 0; }
            }
            PlayCollectAnimation(tmpObjIdx);
        }
    }

    /// <summary>
    /// Chooses the multiplier sprite one below the streak: 3 gives 2x, 6 gives 5x and anything
    /// above 6 the combo sprite. A streak under 3 keeps the current sprite, but the combo animation
    /// still plays.
    /// </summary>
    private void SetStreakBonusSprite()
    {
        if (_StreakBonusWidget != null && _ScenarioLogic != null)
        {
            int tmpStreak = _ScenarioLogic.GetStreakBonus();

            if (tmpStreak == 3)
            {
                _StreakBonusWidget.SetSprite(_2xSpriteName);
            }
            else if (tmpStreak == 4)
            {
                _StreakBonusWidget.SetSprite(_3xSpriteName);
            }
            else if (tmpStreak == 5)
            {
                _StreakBonusWidget.SetSprite(_4xSpriteName);
            }
            else if (tmpStreak == 6)
            {
                _StreakBonusWidget.SetSprite(_5xSpriteName);
            }
            else if (tmpStreak > 6)
            {
                _StreakBonusWidget.SetSprite(_ComboSpritename);
            }
            _StreakBonusWidget.PlayAnim(_ComboAnimName);
        }
    }

    /// <summary>
    /// For TutorialObjective2, finds the first collectible slot. After goals it is slot 1, or 2 if
    /// score or stars also precede it; after score it is 1, or 2 with stars; after stars alone it
    /// is 1. Without the collectible flag it uses slot 0. That slot's collider becomes the tutorial
    /// target and the slot plays Higlight.
    /// </summary>
    private void HandleOnTutorialStarted(Tutorial inTutorial)
    {
        if (inTutorial.name == "TutorialObjective2")
        {
            int tmpObjIdx = 0;
            if (mIsCollectibleObjective)
            {
                if (mIsGoalObjective)
                {
                    tmpObjIdx = 1;
                    if (mIsScoreObjective || mIsStarsObjective)
                    {
                        tmpObjIdx = 2;
                    }
                }
                else if (mIsScoreObjective)
                {
                    tmpObjIdx = 1;
                    if (mIsStarsObjective)
                    {
                        tmpObjIdx = 2;
                    }
                }
                else if (mIsStarsObjective)
                {
                    tmpObjIdx = 1;
                }
            }
            inTutorial.target = _TableObjectives._Objectives[tmpObjIdx].GetComponent<BoxCollider>();
            _TableObjectives._Objectives[tmpObjIdx].GetComponent<Anim3D>().Play("Higlight");
        }
        else if (inTutorial.name == "TutorialScore")
        {
            // For TutorialScore, the score sits in slot 1 only when goals take slot 0.
            int tmpObjIdx = 0;
            if (mIsScoreObjective && mIsGoalObjective)
            {
                tmpObjIdx = 1;
            }
            inTutorial.target = _TableObjectives._Objectives[tmpObjIdx].GetComponent<BoxCollider>();
            _TableObjectives._Objectives[tmpObjIdx].GetComponent<Anim3D>().Play("Higlight");
        }
    }

    /// <summary>
    /// Stops Higlight on whatever target the start handler set, relying on that target having an
    /// Anim3D.
    /// </summary>
    private void HandleOnTutorialFinished(Tutorial inTutorial)
    {
        if (inTutorial.name == "TutorialObjective2" || inTutorial.name == "TutorialScore")
        {
            inTutorial.target.GetComponent<Anim3D>().StopAndResetToBeginning("Higlight");
        }
    }

    /// <summary>
    /// Redraws each of the three slots from QuestManager. The label shows how many are still
    /// needed, and the filler shows the fraction done in red, or turns full and green once nothing
    /// remains. The branch taken for each slot repeats SetObjectives' layout from the kind flags,
    /// so both must change together. With inPlayAnims true, a slot reaching 0 plays pop once,
    /// guarded by its completed flag.
    /// </summary>
    private void UpdateObjectives(bool inPlayAnims = false)
    {
        // True while the current slot still has something left; reused for each slot.
        bool tmpShowObj = false;
        if (mObjective_1_initialVal != 0)
        {
            if (mIsGoalObjective)
            {
                // Goals left are goals to make minus goals scored; with 5 to make and 2 scored,
                // the label shows 3 and the filler 2/5 = 0.4.
                mObjective_1 = QuestManager.Instance.GetGoalsToMake() - StageManager.matchStateData.goals;
                _TableObjectives._Objectives[0]._Label.text = (mObjective_1).ToString();
                tmpShowObj = (mObjective_1 > 0);
                if (!tmpShowObj)
                {
                    _ObjectiveFiller1.fillAmount = 1.0f;
                    _ObjectiveFiller1.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller1.fillAmount = (float)StageManager.matchStateData.goals / QuestManager.Instance.GetGoalsToMake();
                    _ObjectiveFiller1.color = Color.red;
                }

            }
            else if (mIsScoreObjective)
            {
                // Remaining score uses the target stored by SetObjectives: a target of 500 with a
                // score of 320 shows 180 and fills 0.64. At or past the target, UpdateContainers
                // hides the label and shows the done marker.
                int tmpCurrentScore = mObjective_1 - QuestManager.Instance.GetScore();
                _TableObjectives._Objectives[0]._Label.text = tmpCurrentScore.ToString();
                tmpShowObj = (tmpCurrentScore > 0);

                if (!tmpShowObj)
                {
                    _ObjectiveFiller1.fillAmount = 1.0f;
                    _ObjectiveFiller1.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller1.fillAmount = (float)QuestManager.Instance.GetScore() / mObjective_1;
                    _ObjectiveFiller1.color = Color.red;
                }

            }
            else if (mIsStarsObjective)
            {
                // The stars target is reread from QuestManager each time rather than kept from
                // SetObjectives.
                mObjective_1 = QuestManager.Instance.GetStarsToCollectCount();
                int tmpCurrentCollected = mObjective_1 - QuestManager.Instance.GetStarsCollectedCount();
                _TableObjectives._Objectives[0]._Label.text = tmpCurrentCollected.ToString();
                tmpShowObj = (tmpCurrentCollected > 0);
                if (!tmpShowObj)
                {
                    _ObjectiveFiller1.fillAmount = 1.0f;
                    _ObjectiveFiller1.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller1.fillAmount = (float)QuestManager.Instance.GetStarsCollectedCount() / mObjective_1;
                    _ObjectiveFiller1.color = Color.red;
                }

            }
            else
            {
                // Collectibles come from GetCollectibleInfo; a type missing from QuestManager's
                // list counts as 0 remaining, so the slot shows as done.
                mObjective_1 = GetCollectibleInfo(mObjective_1_Type);
                tmpShowObj = (mObjective_1 > 0);
                _TableObjectives._Objectives[0]._Label.text = mObjective_1.ToString();
                if (!tmpShowObj)
                {
                    _ObjectiveFiller1.fillAmount = 1.0f;
                    _ObjectiveFiller1.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller1.fillAmount = GetTotalCollectibleInfo(mObjective_1_Type);
                    _ObjectiveFiller1.color = Color.red;
                }

            }
            // Label visible while something remains, done marker otherwise.
            UpdateContainers(0, tmpShowObj);
            // A slot that reaches 0 during an update without animations is not marked, so it pops
            // at the next update with inPlayAnims true.
            if (!tmpShowObj && !mObjective_1_Completed && inPlayAnims)
            {
                mObjective_1_Completed = !tmpShowObj;
                PlayAnimation(_TableObjectives._Objectives[0]._Sprite.gameObject, "pop");
            }
        }
        else
        {
            DisableObjectiveContainer(0);
        }
        // Slot 1's kind depends on what slot 0 holds. After goals it is score, stars or a
        // collectible, in that order; after score it is stars or a collectible; after stars it is
        // a collectible; otherwise the all-collectible layout applies.
        if (mObjective_2_initialVal != 0)
        {
            if (mIsGoalObjective)
            {
                if (mIsScoreObjective)
                {
                    int tmpCurrentRemaining = mObjective_2 - QuestManager.Instance.GetScore();
                    _TableObjectives._Objectives[1]._Label.text = tmpCurrentRemaining.ToString();
                    tmpShowObj = (tmpCurrentRemaining > 0);
                    if (!tmpShowObj)
                    {
                        _ObjectiveFiller2.fillAmount = 1.0f;
                        _ObjectiveFiller2.color = Color.green;
                    }
                    else
                    {
                        _ObjectiveFiller2.fillAmount = (float)QuestManager.Instance.GetScore() / mObjective_2;
                        _ObjectiveFiller2.color = Color.red;
                    }
                }
                else if (mIsStarsObjective)
                {
                    mObjective_2 = QuestManager.Instance.GetStarsToCollectCount();
                    int tmpCurrentCollected = mObjective_2 - QuestManager.Instance.GetStarsCollectedCount();
                    _TableObjectives._Objectives[1]._Label.text = tmpCurrentCollected.ToString();
                    tmpShowObj = (tmpCurrentCollected > 0);
                    if (!tmpShowObj)
                    {
                        _ObjectiveFiller2.fillAmount = 1.0f;
                        _ObjectiveFiller2.color = Color.green;
                    }
                    else
                    {
                        _ObjectiveFiller2.fillAmount = (float)QuestManager.Instance.GetStarsCollectedCount() / mObjective_2;
                        _ObjectiveFiller2.color = Color.red;
                    }
                }
                else if (mIsCollectibleObjective)
                {
                    mObjective_2 = GetCollectibleInfo(mObjective_2_Type);
                    _TableObjectives._Objectives[1]._Label.text = mObjective_2.ToString();
                    tmpShowObj = (mObjective_2 > 0);
                    if (!tmpShowObj)
                    {
                        _ObjectiveFiller2.fillAmount = 1.0f;
                        _ObjectiveFiller2.color = Color.green;
                    }
                    else
                    {
                        _ObjectiveFiller2.fillAmount = GetTotalCollectibleInfo(mObjective_2_Type);
                        _ObjectiveFiller2.color = Color.red;
                    }
                }

            }
            else if (mIsScoreObjective)
            {
                if (mIsStarsObjective)
                {
                    mObjective_2 = QuestManager.Instance.GetStarsToCollectCount();
                    int tmpCurrentCollected = mObjective_2 - QuestManager.Instance.GetStarsCollectedCount();
                    _TableObjectives._Objectives[1]._Label.text = tmpCurrentCollected.ToString();
                    tmpShowObj = (tmpCurrentCollected > 0);
                    if (!tmpShowObj)
                    {
                        _ObjectiveFiller2.fillAmount = 1.0f;
                        _ObjectiveFiller2.color = Color.green;
                    }
                    else
                    {
                        _ObjectiveFiller2.fillAmount = (float)QuestManager.Instance.GetStarsCollectedCount() / mObjective_2;
                        _ObjectiveFiller2.color = Color.red;
                    }
                }
                else if (mIsCollectibleObjective)
                {
                    mObjective_2 = GetCollectibleInfo(mObjective_2_Type);
                    _TableObjectives._Objectives[1]._Label.text = mObjective_2.ToString();
                    tmpShowObj = (mObjective_2 > 0);
                    if (!tmpShowObj)
                    {
                        _ObjectiveFiller2.fillAmount = 1.0f;
                        _ObjectiveFiller2.color = Color.green;
                    }
                    else
                    {
                        _ObjectiveFiller2.fillAmount = GetTotalCollectibleInfo(mObjective_2_Type);
                        _ObjectiveFiller2.color = Color.red;
                    }
                }
            }
            else if (mIsStarsObjective)
            {
                if (mIsCollectibleObjective)
                {
                    mObjective_2 = GetCollectibleInfo(mObjective_2_Type);
                    _TableObjectives._Objectives[1]._Label.text = mObjective_2.ToString();
                    tmpShowObj = (mObjective_2 > 0);
                    if (!tmpShowObj)
                    {
                        _ObjectiveFiller2.fillAmount = 1.0f;
                        _ObjectiveFiller2.color = Color.green;
                    }
                    else
                    {
                        _ObjectiveFiller2.fillAmount = GetTotalCollectibleInfo(mObjective_2_Type);
                        _ObjectiveFiller2.color = Color.red;
                    }
                }
            }
            else
            {
                mObjective_2 = GetCollectibleInfo(mObjective_2_Type);
                _TableObjectives._Objectives[1]._Label.text = mObjective_2.ToString();
                tmpShowObj = (mObjective_2 > 0);
                if (!tmpShowObj)
                {
                    _ObjectiveFiller2.fillAmount = 1.0f;
                    _ObjectiveFiller2.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller2.fillAmount = GetTotalCollectibleInfo(mObjective_2_Type);
                    _ObjectiveFiller2.color = Color.red;
                }
            }
            if (!tmpShowObj && !mObjective_2_Completed && inPlayAnims)
            {
                mObjective_2_Completed = !tmpShowObj;
                PlayAnimation(_TableObjectives._Objectives[1]._Sprite.gameObject, "pop");
            }
            UpdateContainers(1, tmpShowObj);
        }
        else
        {
            DisableObjectiveContainer(1);
        }
        // Slot 2 holds stars only when goals, score and stars are all present; every other layout
        // puts a collectible there.
        if (mObjective_3_initialVal != 0)
        {
            if (mIsGoalObjective && mIsScoreObjective && mIsStarsObjective)
            {
                mObjective_3 = QuestManager.Instance.GetStarsToCollectCount();
                int tmpCurrentCollected = mObjective_3 - QuestManager.Instance.GetStarsCollectedCount();
                _TableObjectives._Objectives[2]._Label.text = tmpCurrentCollected.ToString();
                tmpShowObj = (tmpCurrentCollected > 0);
                if (!tmpShowObj)
                {
                    _ObjectiveFiller3.fillAmount = 1.0f;
                    _ObjectiveFiller3.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller3.fillAmount = (float)QuestManager.Instance.GetStarsCollectedCount() / mObjective_3;
                    _ObjectiveFiller3.color = Color.red;
                }
            }
            else
            {
                mObjective_3 = GetCollectibleInfo(mObjective_3_Type);
                _TableObjectives._Objectives[2]._Label.text = mObjective_3.ToString();
                tmpShowObj = (mObjective_3 > 0);
                if (!tmpShowObj)
                {
                    _ObjectiveFiller3.fillAmount = 1.0f;
                    _ObjectiveFiller3.color = Color.green;
                }
                else
                {
                    _ObjectiveFiller3.fillAmount = GetTotalCollectibleInfo(mObjective_3_Type);
                    _ObjectiveFiller3.color = Color.red;
                }
            }
            if (!tmpShowObj && !mObjective_3_Completed && inPlayAnims)
            {
                mObjective_3_Completed = !tmpShowObj;
                PlayAnimation(_TableObjectives._Objectives[2]._Sprite.gameObject, "pop");
            }
            UpdateContainers(2, tmpShowObj);
        }
        else
        {
            DisableObjectiveContainer(2);
        }
    }

    /// <summary>
    /// Reads the total scenario score, makes the old target the new count-up start and, if no
    /// count-up is running, restarts the timer. A call during a running count-up keeps the start
    /// time, so the rest of the window lerps from the previous target to the new one.
    /// </summary>
    private void UpdateUI(bool inPlayAnims = false)
    {
        int tmpScore = QuestManager.Instance.GetTotalScenarioScore();

        mIncrementalScore = mCurrentScore;
        mCurrentScore = tmpScore;

        if (mShowIncrementUI)
        {
            mDuration = Time.time;
            mShowIncrementUI = false;
        }

        UpdateObjectives(inPlayAnims);

        // The bar shows the score as a fraction of the last ball-range entry and pops each
        // completed-ball widget as the value crosses 0.33, 0.66 and exactly 1.0. Example: with a
        // last entry of 3000, a score moving from 900 to 1200 takes the bar from 0.3 to 0.4 and
        // pops only the first ball.
        if (mBallScoreRange != null)
        {
            float tmpPrevBallValue = _Bar.value;
            _Bar.value = (float)mCurrentScore / mBallScoreRange[mBallScoreRange.Count - 1];
            // Each pop needs the previous value below its threshold, so it fires once per upward
            // crossing and not on later updates above it.
            if (tmpPrevBallValue < 0.33 && _Bar.value >= 0.33)
            {
                _FirstBallCompletedWidget.PlayAnim("popIn");
            }
            if (tmpPrevBallValue < 0.66 && _Bar.value >= 0.66)
            {
                _SecondBallCompleted.PlayAnim("popIn");
            }
            if (tmpPrevBallValue < 1.0f && _Bar.value == 1.0)
            {
                _ThirdBallCompleted.PlayAnim("popIn");
            }
        }
    }

    /// <summary>
    /// Always activates the slot itself; only the label and the done marker swap with inStatus.
    /// </summary>
    private void UpdateContainers(int inObjectiveIndex, bool inStatus)
    {
        _TableObjectives._Objectives[inObjectiveIndex]._Label.gameObject.SetActive(inStatus);
        _TableObjectives._ObjectiveComplete[inObjectiveIndex].gameObject.SetActive(!inStatus);
        _TableObjectives._Objectives[inObjectiveIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// The Set...Objective methods only set the slot's icon and activate it; SetObjectives stores
    /// the targets.
    /// </summary>
    private void SetScoresObjective(int inObjectiveIndex)
    {
        _TableObjectives._Objectives[inObjectiveIndex].SetSprite(_ScoreSpriteName);
        _TableObjectives._Objectives[inObjectiveIndex].gameObject.SetActive(true);
    }

    private void SetGoalObjective(int inIndex, int inObjectiveIndex)
    {
        _TableObjectives._Objectives[inObjectiveIndex].SetSprite(_GoalSpriteName);
        _TableObjectives._Objectives[inObjectiveIndex].gameObject.SetActive(true);
    }

    private void SetStarsCollectedObjective(int inIndex, int inObjectiveIndex)
    {
        _TableObjectives._Objectives[inObjectiveIndex].SetSprite(_StartsSpriteName);
        _TableObjectives._Objectives[inObjectiveIndex].gameObject.SetActive(true);
    }

    private void SetCollectablesObjective(int inIndex, int inObjectiveIndex, CollectibleType inType)
    {
        // Collectible icons come from QuestManager by type.
        _TableObjectives._Objectives[inObjectiveIndex].SetSprite(QuestManager.Instance.GetIconPath(inType));
        _TableObjectives._Objectives[inObjectiveIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Ignores indices beyond the slot list; hiding goes through SetEnabled so the grid closes the
    /// gap.
    /// </summary>
    private void DisableObjectiveContainer(int inIndex)
    {
        if (_TableObjectives._Objectives.Count > inIndex)
        {
            SetEnabled(_TableObjectives._Objectives[inIndex].gameObject, false);
        }
    }

    /// <summary>
    /// Remaining items of a type are the required count minus the collected count of the matching
    /// entry, so 8 required and 3 collected give 5. NONE, a null list or no matching entry all give
    /// 0.
    /// </summary>
    private int GetCollectibleInfo(CollectibleType inType)
    {
        if (inType != CollectibleType.NONE)
        {
            List<QuestCollectData> data = QuestManager.Instance.GetItemsCollectedCount();
            if (data != null)
            {
                QuestCollectData tmpCollectData = data.Find(p => p._Type == inType);
                if (tmpCollectData != null) { return (tmpCollectData._CollectCount - tmpCollectData.GetCollectCount()); }
            }
        }
        return 0;
    }

    /// <summary>
    /// Fraction collected, for the filler: 3 of 8 gives 0.375. Returns 0 for NONE, a null list or
    /// no match.
    /// </summary>
    private float GetTotalCollectibleInfo(CollectibleType inType)
    {
        if (inType != CollectibleType.NONE)
        {
            List<QuestCollectData> data = QuestManager.Instance.GetItemsCollectedCount();
            if (data != null)
            {
                QuestCollectData tmpCollectData = data.Find(p => p._Type == inType);
                if (tmpCollectData != null) { return (float)tmpCollectData.GetCollectCount() / tmpCollectData._CollectCount; }
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// Plays the named Anim3D animation on the object and does nothing when the object or its
    /// Anim3D is missing.
    /// </summary>
    private void PlayAnimation(GameObject inObj, string inAnimName = "pop")
    {
        if (inObj != null)
        {
            Anim3D anim3D = inObj.GetComponent<Anim3D>();
            if (anim3D != null)
            {
                anim3D.Play(inAnimName);
            }
        }
    }

    private void HandleMiss()
    {
    }

    /// <summary>
    /// A goal lowers slot 0's count only when that slot holds goals, plays its collect animation,
    /// then redraws with pops allowed. UpdateObjectives recomputes slot 0 from QuestManager, so the
    /// number shown comes from there.
    /// </summary>
    private void OnGoal(Rigidbody inRigidbody)
    {
        if (mObjective_1 > 0 && mIsGoalObjective)
        {
            mObjective_1--;
            PlayCollectAnimation(0);
        }

        UpdateUI(true);
    }

    /// <summary>
    /// Only a Mulligan change triggers a refresh, delayed by 0.2 seconds. Invoke finds
    /// UpdateAfterMulligan by name, so the string must match the method name.
    /// </summary>
    public void OnMulliganDone(MatchChangeType inType)
    {
        if (inType == MatchChangeType.Mulligan)
        {
            Invoke("UpdateAfterMulligan", 0.2f);
        }
    }

    private void UpdateAfterMulligan()
    {
        UpdateUI();
    }

    /// <summary>
    /// Plays the stars slot's Collect only while QuestManager still has stars to collect and
    /// inValue is positive; the slot index is worked out as in OnAnimDone.
    /// </summary>
    public void OnStarCollected(int inValue)
    {
        if (QuestManager.Instance != null)
        {
            if (QuestManager.Instance.GetStarsToCollectCount() > QuestManager.Instance.GetStarsCollectedCount() && inValue > 0)
            {
                int tmpObjIdx = -1;
                if (mIsStarsObjective)
                {
                    if (mIsGoalObjective && mIsScoreObjective) { tmpObjIdx = 2; }
                    else if (mIsGoalObjective || mIsScoreObjective) { tmpObjIdx = 1; }
                    else { tmpObjIdx = 0; }
                }

                PlayCollectAnimation(tmpObjIdx);
            }
        }
    }

    /// <summary>
    /// Spawns one clone of the stars slot's template per pending star, _IncrementalStarsDelay
    /// apart, each parented beside the template and playing Stars. Example: 3 pending stars and a
    /// 0.3 second delay give clones at about 0, 0.3 and 0.6 seconds. Nothing is spawned without a
    /// stars objective.
    /// </summary>
    private IEnumerator OnStarsShown()
    {
        int lObjIdx = -1;
        if (mIsStarsObjective)
        {
            if (mIsGoalObjective && mIsScoreObjective) { lObjIdx = 2; }
            else if (mIsGoalObjective || mIsScoreObjective) { lObjIdx = 1; }
            else { lObjIdx = 0; }
        }

        if (lObjIdx >= 0)
        {
            while (mStarsCollected > 0)
            {
                if (_ObjIncrementalStar != null)
                {
                    Anim3D star = Instantiate(_ObjIncrementalStar[lObjIdx]);
                    if (star != null)
                    {
                        star.gameObject.SetActive(true);
                        star.Play("Stars");
                        star.transform.parent = _ObjIncrementalStar[lObjIdx].transform.parent;
                    }
                }
                yield return new WaitForSeconds(_IncrementalStarsDelay);

                mStarsCollected--;
            }
        }
    }

    /// <summary>
    /// Counts an item against every slot that holds its type and has a positive count, playing
    /// Collect on each. Only when a slot changed does it redraw the slots, without pops; the redraw
    /// recomputes collectible counts from QuestManager.
    /// </summary>
    private void OnCollect(CollectibleType inTypeCollected)
    {
        bool tmpPointsUpdated = false;
        if (mObjective_1_Type == inTypeCollected)
        {
            if (mObjective_1 > 0)
            {
                tmpPointsUpdated = true;
                mObjective_1--;
                PlayCollectAnimation(0);
            }
        }

        if (mObjective_2_Type == inTypeCollected)
        {
            if (mObjective_2 > 0)
            {
                tmpPointsUpdated = true;
                mObjective_2--;
                PlayCollectAnimation(1);
            }
        }

        if (mObjective_3_Type == inTypeCollected)
        {
            if (mObjective_3 > 0)
            {
                tmpPointsUpdated = true;
                mObjective_3--;
                PlayCollectAnimation(2);
            }

        }
        if (tmpPointsUpdated) { UpdateObjectives(); }
    }

    /// <summary>
    /// Pops out the three completed-ball markers only when the round is 0 and the current score is
    /// 0.
    /// </summary>
    public void ResetShields()
    {
        if (StageManager.pCurrentRound == 0 && mCurrentScore == 0)
        {
            _FirstBallCompletedWidget.PlayAnim("popOut");
            _SecondBallCompleted.PlayAnim("popOut");
            _ThirdBallCompleted.PlayAnim("popOut");
        }
    }
}
