/*
 * Shows a timed panel that lists up to three round objectives (goals, score, star count,
 * collectibles) and raises a static event when it closes. OnShown first does bookkeeping on round
 * zero: it updates career and per-level attempt counters, saves them and sends a level-start
 * analytics event. It then fills three label and sprite slots from the current round data and
 * optionally shows an explanatory info text. Update counts mLifeTime down and, at zero, goes
 * through OnClickClose exactly as a button press would. Hiding then raises OnObjectiveUIClosed;
 * mIsShowing and mLifeTime are the shared state that tie showing, closing and the event together.
 */
using UnityEngine;
using System;
using SelneRa;
using System.Collections.Generic;

/// <summary>
/// Panel whose content is rebuilt on every OnShown; slots not needed for the round are hidden by
/// deactivating their parent objects.
/// </summary>
public class UiObjectivePanel : GuiPanel
{
	//--------------------------------------------------------------------
	public GameObject _CloseButton;
    public ScenarioLogic _ScenarioLogic;
    public string _ScoreText = "Score {x} goals";
    public string _CollectText = "Collect {y} items";

    /// <summary>
    /// Seconds the panel stays open before it closes itself; it is copied into mLifeTime only when
    /// round data exists, and a value of zero or less disables the auto close because Update only
    /// counts while mLifeTime is positive.
    /// </summary>
    public float _LifeTime = 3f;    

    public UILabel _TitleLabel;
    public UILabel _Objective_1_Label;
    public UISprite _Objective_1_Sprite;

    public UILabel _Objective_2_Label;
    public UISprite _Objective_2_Sprite;

    public UILabel _Objective_3_Label;
    public UISprite _Objective_3_Sprite;

    public CGWidget _RoundWidget;
    public CGWidget _InfoWidget;

    /// <summary>
    /// Sprite names used for the goal, score and star slots; collectible slots instead take their
    /// sprite from QuestManager.GetIconPath for the item type.
    /// </summary>
    public string _GoalSpriteName = "PrizeSignedBallSmall";
    public string _ScoreSpriteName = "Pele";
    public string _StartsSpriteName = "3-yellowBallIcon-MEDIUM";

    /// <summary>
    /// The info text is shown only while CurrentStageMatchInfo.Length is below this value; with the
    /// default 6, a length of 5 shows it and a length of 6 hides it.
    /// </summary>
    public int _InfoUptoLevel = 6;
    
    //--------------------------------------------------------------------
    bool        mIsShowing;
    /// <summary>
    /// Remaining auto-close time; zero means no countdown is running.
    /// </summary>
    float       mLifeTime;
    /// <summary>
    /// Grid found among the children in Start and asked to re-lay out at the end of OnShown, so
    /// hidden slots leave no gaps.
    /// </summary>
    UIGrid      mTable;

    //--------------------------------------------------------------------
    public static event Action OnObjectiveUIClosed;

    //--------------------------------------------------------------------  
    private void Start()
    {
        // The handler ignores the press state, so the panel closes on the first press event it
        // receives rather than waiting for a release.
        UIEventListener.Get(_CloseButton).onPress += OnClickClose;
        mTable = this.gameObject.GetComponentInChildren<UIGrid>();        
    }

    void OnClickClose( GameObject go, bool inState)
	{
		// The mIsShowing check stops a second Hide and RemoveExclusive when the button is pressed
		// again or the timer fires after closing; it also leaves the button inert if the panel was
		// shown without round data.
		if( _CloseButton == go && mIsShowing )
		{            
            Hide(true);
            CGUI.RemoveExclusive(this);
        }
        
    }
    
    /// <summary>
    /// Toggles the parent of the given object, not the object itself, so each label and sprite must
    /// have a parent, and everything else under that parent is switched with it; callers read
    /// .gameObject from the fields, so those fields must be assigned.
    /// </summary>
    public void SetEnabled(GameObject inObj, bool inStatus)
    {
        if (inObj != null)
        {
            inObj.transform.parent.gameObject.SetActive(inStatus);
        }
    }

    public override void Update()
    {
        base.Update();

        // The close fires once: after mLifeTime drops to zero or below, the outer check fails on
        // later frames; for example, with _LifeTime 3 and 60 frames per second it closes after
        // about 180 frames.
        if (mLifeTime > 0)
        {
            mLifeTime -= Time.deltaTime;
            if (mLifeTime <= 0)
            {
                // Passing _CloseButton makes the identity check in OnClickClose succeed, so the
                // timeout follows the same path as a real press.
                OnClickClose(_CloseButton, false);
            }
        }
    }

    protected override void OnHidden()
    {
        base.OnHidden();

        // Stops any countdown left running when the panel is hidden by other means, so it cannot
        // try to close again later.
        mLifeTime = 0f;
        
        // The event is raised only if the panel was shown with round data, and mIsShowing is
        // cleared afterwards, so repeated hides raise it once.
        if(mIsShowing && OnObjectiveUIClosed != null)
        {
            OnObjectiveUIClosed();
        }

        mIsShowing = false;
        
    }

    
    protected override void OnShown()
    {
        // disable swipe 
        if(_ScenarioLogic != null)
        {
            // Swipe input is switched off before the base show logic runs; nothing in this class
            // switches it back on.
            _ScenarioLogic.AcceptingSwipes = false;
        }

        base.OnShown();

        // Bookkeeping runs only on the first round and only when the attempts list has an entry
        // for every earlier match; for example, currentMatch 2 needs a count of at least 2.
        if (StageManager.pCurrentRound == 0 && Data.Persistent._LevelAttempts.Count >= StageManager.currentMatch)
        {
            UserData.pInstance.TotalCareerAttempts++;
            UserData.Save();
            // When the match index equals the length of the stage match info, the attempt entry
            // for this match may not exist yet, so it is either created or incremented.
            if (StageManager.CurrentStageMatchInfo.Length == StageManager.currentMatch)
            {
                if (Data.Persistent._LevelAttempts.Count == 0 && StageManager.currentMatch == 0)
                {
                    // The three per-level lists are appended together so they stay the same length
                    // and share indices.
                    Data.Persistent._LevelAttempts.Add(1);
                    Data.Persistent._LevelSuccessAttempts.Add(0);
                    Data.Persistent._LevelFailedAttempts.Add(0);
                }
                else if (Data.Persistent._LevelAttempts.Count > 0)
                {
                    // An existing entry is incremented, otherwise a new one is appended; for
                    // example, with currentMatch 3, a count of 4 increments index 3 and a count of
                    // 3 appends index 3 starting at 1.
                    if (Data.Persistent._LevelAttempts.Count == StageManager.currentMatch + 1)
                    {
                        Data.Persistent._LevelAttempts[StageManager.currentMatch]++;
                    }
                    else
                    {
                        Data.Persistent._LevelAttempts.Add(1);
                        Data.Persistent._LevelSuccessAttempts.Add(0);
                        Data.Persistent._LevelFailedAttempts.Add(0);
                    }
                }
            }
            else if (Data.Persistent._LevelAttempts != null && Data.Persistent._LevelAttempts.Count > StageManager.currentMatch)
            {
                // In this path an entry is counted only if it already exists; when the count
                // equals currentMatch, no attempt is recorded.
                Data.Persistent._LevelAttempts[StageManager.currentMatch]++;
            }

            // Saved before the analytics event, so the reported attempt number matches the stored
            // one.
            Singleton<Data>.Instance.Save();

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The level ID sent is one-based, so match index 0 is reported as level 1.
            parameters.Add(CGAnalyticEventsData.pInstance._LevelIDKey, StageManager.currentMatch+1);
            parameters.Add(CGAnalyticEventsData.pInstance._AttemptNumber, Data.Persistent.GetAttempts(StageManager.currentMatch));
            CGAnalyticsManager.SendCustomEvent(CGAnalyticEventsData.pInstance._LevelStart, parameters);
        }

        CGQuestData xmlQuestData = QuestManager.Instance.GetXMLQuestData();
        // The title is shown only for single-round quests, and the round widget only for
        // multi-round ones; it shows a one-based round number, so pCurrentRound 0 displays "1".
        if (xmlQuestData != null && xmlQuestData._RoundData != null && _RoundWidget != null)
        {
            _TitleLabel.gameObject.SetActive(xmlQuestData._RoundData.Count <= 1);
            _RoundWidget.gameObject.SetActive(xmlQuestData._RoundData.Count > 1);
            _RoundWidget.SetText((StageManager.pCurrentRound + 1).ToString(), true);            
        }
        
        
        RoundData roundData = QuestManager.Instance.GetRoundData();
        if (roundData != null)
        {
            // The timer and the showing flag are set only here, so without round data the panel
            // neither auto-closes nor responds to its close button.
            mLifeTime = _LifeTime;
            mIsShowing = true;

            string roundText = string.Empty;
            var collectdatas = roundData._CollectData;
            var goals = roundData._Goals;
            var score = roundData._Score;
            var stars = roundData._CollectStarsCount;

            // The info text is decided once here from the stage match info length, and then reused
            // by each objective branch below.
            bool lShowInfo = StageManager.CurrentStageMatchInfo.Length < _InfoUptoLevel;

            // All six slots are re-enabled first because an earlier show may have hidden some;
            // each branch below hides the ones it leaves unused.
            SetEnabled(_Objective_3_Label.gameObject, true);
            SetEnabled(_Objective_3_Sprite.gameObject, true);
            SetEnabled(_Objective_2_Label.gameObject, true);
            SetEnabled(_Objective_2_Sprite.gameObject, true);
            SetEnabled(_Objective_1_Label.gameObject, true);
            SetEnabled(_Objective_1_Sprite.gameObject, true);

            // Objectives fill the slots in priority order of goals, score, stars and then
            // collectibles; for example, goals 5, score 0 and stars 3 gives slot 1 goals 5, slot 2
            // stars 3, and slot 3 the first collectible or nothing.
            if (goals > 0)
            {
                if (_Objective_1_Sprite != null)
                {
                    _Objective_1_Sprite.spriteName = _GoalSpriteName;
                }
                if (_Objective_1_Label != null)
                {
                    _Objective_1_Label.text = goals.ToString();
                }

                #region Goal is 1st objective
                if (_InfoWidget != null)
                {
                    if (lShowInfo)
                    {
                        _InfoWidget.gameObject.SetActive(true);
                        roundText = Localization.Get("goals_objective");
                        roundText = roundText.Replace("{x}", goals.ToString());
                        _InfoWidget.SetText(roundText, true);
                    }
                    else
                    {
                        _InfoWidget.gameObject.SetActive(false);
                    }
                }

                // With both goals and score, the goals-only info text is replaced by a combined
                // text in which {x} is goals and {y} is score.
                if (score > 0)
                {
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = _ScoreSpriteName;
                    }
                    if (_Objective_2_Label != null)
                    {
                        _Objective_2_Label.text = score.ToString();
                    }

                    #region Score is 2nd objective
                    if (_InfoWidget != null)
                    {
                        if (lShowInfo)
                        {
                            _InfoWidget.gameObject.SetActive(true);
                            roundText = Localization.Get("gscr_objective");
                            roundText = roundText.Replace("{x}", goals.ToString()).Replace("{y}", score.ToString());
                            _InfoWidget.SetText(roundText, true);
                        }
                        else
                        {
                            _InfoWidget.gameObject.SetActive(false);
                        }
                    }
                    #endregion

                    // Only one slot remains here, so it takes stars if any, otherwise the first
                    // collectible, and any further collectibles are not shown.
                    if (stars > 0)
                    {
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = _StartsSpriteName;
                        }
                        if (_Objective_3_Label != null)
                        {
                            _Objective_3_Label.text = stars.ToString();                            
                        }
                    }
                    else
                    {
                        if (collectdatas != null && collectdatas.Count > 0)
                        {
                            _Objective_3_Label.text = collectdatas[0]._CollectCount.ToString();
                            if (_Objective_3_Sprite != null)
                            {
                                _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                            }
                        }
                        else
                        {
                            SetEnabled(_Objective_3_Label.gameObject, false);
                            SetEnabled(_Objective_3_Sprite.gameObject, false);
                        }
                    }

                }
                else if (stars > 0)
                {
                    // Goals plus stars: slot 2 shows stars, and slot 3 shows the first collectible
                    // or is hidden.
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = _StartsSpriteName;
                    }
                    if (_Objective_2_Label != null)
                    {
                        _Objective_2_Label.text = stars.ToString();
                    }
                    if (collectdatas != null && collectdatas.Count > 0)
                    {
                        _Objective_3_Label.text = collectdatas[0]._CollectCount.ToString();
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                        }
                    }
                    else
                    {
                        SetEnabled(_Objective_3_Label.gameObject, false);
                        SetEnabled(_Objective_3_Sprite.gameObject, false);
                    }
                }
                #region Only
                else if (collectdatas != null && collectdatas.Count > 0)
                {
                    // Goals plus collectibles: slots 2 and 3 show collectibles 0 and 1; a third
                    // collectible has no slot.
                    _Objective_2_Label.text = collectdatas[0]._CollectCount.ToString();
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                    }

                    if (collectdatas.Count > 1)
                    {
                        _Objective_3_Label.text = collectdatas[1]._CollectCount.ToString();
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[1]._Type);
                        }

                    }
                    else
                    {
                        SetEnabled(_Objective_3_Label.gameObject, false);
                        SetEnabled(_Objective_3_Sprite.gameObject, false);
                    }
                }
                #endregion
                else
                {
                    // Goals alone: only slot 1 stays visible.
                    SetEnabled(_Objective_2_Label.gameObject, false);
                    SetEnabled(_Objective_2_Sprite.gameObject, false);
                    SetEnabled(_Objective_3_Label.gameObject, false);
                    SetEnabled(_Objective_3_Sprite.gameObject, false);
                }
                #endregion
            }
            else if (score > 0)
            {
                // Score is the first objective when there are no goals; the remaining slots follow
                // the same stars-then-collectibles order.
                _Objective_1_Label.text = score.ToString();
                if (_Objective_1_Sprite != null)
                {
                    _Objective_1_Sprite.spriteName = _ScoreSpriteName;
                }

                #region Scores is 1st objective
                if (_InfoWidget != null)
                {
                    if (lShowInfo)
                    {
                        _InfoWidget.gameObject.SetActive(true);
                        roundText = Localization.Get("scores_objective");
                        roundText = roundText.Replace("{x}",score.ToString());
                        _InfoWidget.SetText(roundText, true);
                    }
                    else
                    {
                        _InfoWidget.gameObject.SetActive(false);
                    }
                }

                if (stars > 0)
                {
                    _Objective_2_Label.text = stars.ToString();
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = _StartsSpriteName;
                    }
                    if (collectdatas != null && collectdatas.Count > 0)
                    {
                        _Objective_3_Label.text = collectdatas[0]._CollectCount.ToString();
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                        }
                    }
                    else
                    {
                        SetEnabled(_Objective_3_Label.gameObject, false);
                        SetEnabled(_Objective_3_Sprite.gameObject, false);
                    }
                }
                else if (collectdatas != null && collectdatas.Count > 0)
                {
                    _Objective_2_Label.text = collectdatas[0]._CollectCount.ToString();
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                    }

                    if (collectdatas.Count > 1)
                    {
                        _Objective_3_Label.text = collectdatas[1]._CollectCount.ToString();
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[1]._Type);
                        }

                    }
                    else
                    {
                        SetEnabled(_Objective_3_Label.gameObject, false);
                        SetEnabled(_Objective_3_Sprite.gameObject, false);
                    }
                }
                else
                {
                    SetEnabled(_Objective_3_Label.gameObject, false);
                    SetEnabled(_Objective_3_Sprite.gameObject, false);
                    SetEnabled(_Objective_2_Label.gameObject, false);
                    SetEnabled(_Objective_2_Sprite.gameObject, false);
                }
                #endregion
            }
            else if (stars > 0)
            {
                // Stars as the first objective always hide the info widget, since no localized
                // text is used for this case.
                _Objective_1_Label.text = stars.ToString();
                if (_Objective_1_Sprite != null)
                {
                    _Objective_1_Sprite.spriteName = _StartsSpriteName;
                }
                if (_InfoWidget != null)
                {
                    _InfoWidget.gameObject.SetActive(false);
                }
                if (collectdatas != null && collectdatas.Count > 0)
                {
                    _Objective_2_Label.text = collectdatas[0]._CollectCount.ToString();
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                    }

                    if (collectdatas.Count > 1)
                    {
                        _Objective_3_Label.text = collectdatas[1]._CollectCount.ToString();
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[1]._Type);
                        }

                    }
                    else
                    {
                        SetEnabled(_Objective_3_Label.gameObject, false);
                        SetEnabled(_Objective_3_Sprite.gameObject, false);
                    }
                }
                else
                {
                    SetEnabled(_Objective_3_Label.gameObject, false);
                    SetEnabled(_Objective_3_Sprite.gameObject, false);
                    SetEnabled(_Objective_2_Label.gameObject, false);
                    SetEnabled(_Objective_2_Sprite.gameObject, false);
                }
            }
            else if (collectdatas != null && collectdatas.Count > 0)
            {
                // Collectibles only: up to three items fill slots 1 to 3 from indices 0, 1 and 2,
                // and the info text names the count of the first item.
                _Objective_1_Label.text = collectdatas[0]._CollectCount.ToString();
                if (_Objective_1_Sprite != null)
                {
                    _Objective_1_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[0]._Type);
                }

                #region Collectable is 1st objective
                if (_InfoWidget != null)
                {                    
                    if (lShowInfo)
                    {
                        _InfoWidget.gameObject.SetActive(true);
                        roundText = Localization.Get("collectible_objective");
                        roundText = roundText.Replace("{x}",collectdatas[0]._CollectCount.ToString());
                        _InfoWidget.SetText(roundText, true);
                    }
                    else
                    {
                        _InfoWidget.gameObject.SetActive(false);
                    }
                }
                #endregion

                if (collectdatas.Count > 1)
                {
                    _Objective_2_Label.text = collectdatas[1]._CollectCount.ToString();
                    if (_Objective_2_Sprite != null)
                    {
                        _Objective_2_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[1]._Type);
                    }

                    if (collectdatas.Count > 2)
                    {
                        _Objective_3_Label.text = collectdatas[2]._CollectCount.ToString();
                        if (_Objective_3_Sprite != null)
                        {
                            _Objective_3_Sprite.spriteName = QuestManager.Instance.GetIconPath(collectdatas[2]._Type);
                        }
                    }
                    else
                    {
                        SetEnabled(_Objective_3_Label.gameObject, false);
                        SetEnabled(_Objective_3_Sprite.gameObject, false);
                    }
                }
                else
                {
                    SetEnabled(_Objective_3_Label.gameObject, false);
                    SetEnabled(_Objective_3_Sprite.gameObject, false);
                    SetEnabled(_Objective_2_Label.gameObject, false);
                    SetEnabled(_Objective_2_Sprite.gameObject, false);
                }
            }
            else
            {
                // No objective of any kind hides every slot; the info widget is not touched here,
                // so it keeps the state an earlier show left.
                SetEnabled(_Objective_3_Label.gameObject, false);
                SetEnabled(_Objective_3_Sprite.gameObject, false);
                SetEnabled(_Objective_2_Label.gameObject, false);
                SetEnabled(_Objective_2_Sprite.gameObject, false);
                SetEnabled(_Objective_1_Label.gameObject, false);
                SetEnabled(_Objective_1_Sprite.gameObject, false);
            }
        }
        
        // Runs whether or not round data existed; the info widget's parent simply mirrors whether
        // the widget itself is active.
        if( _InfoWidget.gameObject.activeSelf == false ) // to manage the parent set to active false, in case of only objective image
        {
            _InfoWidget.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            _InfoWidget.gameObject.transform.parent.gameObject.SetActive(true);
        }

        // to manage Objective widget position...
        if (mTable != null)
        {
            // Setting repositionNow makes the grid re-lay out its children, so the remaining
            // visible slots close up after the hides above.
            mTable.repositionNow = true;
        }
    }
}

/// <summary>
/// Serializable so Unity can store both lists on a field of this type and edit them in the
/// inspector.
/// </summary>
[Serializable]
public class Objectives
{
    public List<CGWidget>   _Objectives;
    public List<UISprite>   _ObjectiveComplete;
}
