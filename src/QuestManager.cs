using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the quest of the match being played (QuestData.xml lists each career match's rounds and ball range) and
/// counts the current round's objectives: each goal with its score, stars and collected items. It is the round's
/// quest itself (IQuest); the match moves it to the next round once a round's objectives are met.
/// </summary>
public class QuestManager : Singleton<QuestManager>, IQuest
{
    private QuestData mQuestFile;
    private CGQuestData mQuest;
    private RoundData mRound;
    private int mGoals;
    private int mScore;
    private int mStars;

    public event Action<CollectibleType> OnItemCollect;

    void Awake()
    {
        RegisterSingleton(this);
        ScenarioScoreRecord.OnScoreRecorded += HandleScore;
    }

    void OnDestroy()
    {
        ScenarioScoreRecord.OnScoreRecorded -= HandleScore;
    }

    /// <summary>Readies the quest of the match to play (StageManager.GetMatch) at its first round.</summary>
    public void HandleOnLevelReady(string inLevelName)
    {
        if (mQuestFile == null)
        {
            mQuestFile = Utilities.DeserializeFromXml<QuestData>(Resources.Load<TextAsset>("QuestData").text, "QuestData.xml", true);
        }
        MatchData match = StageManager.GetMatch();
        CGQuest quest = match == null ? null : mQuestFile._CGQuest.Find(q => q._MatchID == match.id);
        mQuest = quest != null ? new CGQuestData(quest) : null;
        if (match != null)
        {
            match._QuestData = mQuest;
        }
        StageManager.pCurrentRound = 0;
        OnAccepted(GetRoundData());
    }

    public CGQuestData GetXMLQuestData()
    {
        return mQuest;
    }

    public RoundData GetRoundData()
    {
        return mQuest != null && StageManager.pCurrentRound < mQuest._RoundData.Count ? mQuest._RoundData[StageManager.pCurrentRound] : null;
    }

    public bool IsRoundBasedLevel()
    {
        return mQuest != null && mQuest.GetNumberOfRounds() > 1;
    }

    /// <summary>The round's objectives are met and another round follows.</summary>
    public bool CanStartNextRound()
    {
        return GetStatus() && StageManager.pCurrentRound < mQuest.GetNumberOfRounds() - 1;
    }

    public void StartNextRound()
    {
        StageManager.pCurrentRound++;
        OnAccepted(GetRoundData());
    }

    /// <summary>Every round's objectives are met.</summary>
    public bool IsQuestComplete()
    {
        return GetStatus() && !CanStartNextRound();
    }

    public List<int> GetBallRange()
    {
        return mQuest != null ? mQuest._Quest._BallRange : null;
    }

    /// <summary>
    /// The match's goals the round needs: those made before it plus its target, so that it counts down by the match's
    /// goals (StageManager.matchStateData.goals) from the round's target.
    /// </summary>
    public int GetGoalsToMake()
    {
        return mRound != null ? StageManager.matchStateData.goals - mGoals + mRound._Goals : 0;
    }

    /// <summary>The score made in the round.</summary>
    public int GetScore()
    {
        return mScore;
    }

    /// <summary>The score made in the match.</summary>
    public int GetTotalScenarioScore()
    {
        return StageManager.matchStateData.score;
    }

    public int GetStarsToCollectCount()
    {
        return mRound != null ? mRound._CollectStarsCount : 0;
    }

    public List<QuestCollectData> GetItemsCollectedCount()
    {
        return mRound != null ? mRound._CollectData : null;
    }

    public string GetIconPath(CollectibleType inType)
    {
        return "Icon_" + inType;
    }

    private void HandleScore(int inScore, int inScoreRange)
    {
        OnUpdateStatus(true, inScore);
    }

    public void OnAccepted(RoundData inQuest)
    {
        mRound = inQuest;
        Clear();
    }

    public void OnUpdate()
    {
    }

    /// <summary>A shot: whether it was a goal (bool) and the score it earned (int).</summary>
    public bool OnUpdateStatus(params object[] inParams)
    {
        if ((bool)inParams[0])
        {
            mGoals++;
            mScore += (int)inParams[1];
        }
        return GetStatus();
    }

    /// <summary>The round's objectives are all met (never without a round).</summary>
    public bool GetStatus()
    {
        return mRound != null && mGoals >= mRound._Goals && mScore >= mRound._Score && mStars >= mRound._CollectStarsCount
            && mRound._CollectData.TrueForAll(c => c.GetCollectCount() >= c._CollectCount);
    }

    void IQuest.OnItemCollect(CollectibleType inType, int inCount)
    {
        QuestCollectData data = mRound != null ? mRound._CollectData.Find(c => c._Type == inType) : null;
        if (data != null)
        {
            data.OnCollect(inCount);
        }
        if (OnItemCollect != null)
        {
            OnItemCollect(inType);
        }
    }

    public void OnStarsCollect(int inValue)
    {
        mStars += inValue;
    }

    public int GetStarsCollectedCount()
    {
        return mStars;
    }

    public void OnTimerCollected(int inValue, bool inCollected, bool inWarning)
    {
    }

    public void OnMulliganDone()
    {
    }

    public void Clear()
    {
        mGoals = mScore = mStars = 0;
        if (mRound != null)
        {
            mRound._CollectData.ForEach(c => c.Reset());
        }
    }
}
