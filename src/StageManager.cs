using System.Collections.Generic;
using System.Linq;
using SelneRa;
using UnityEngine;

/// <summary>
/// Keeps the career: the stages in order (StageDatabase.xml), each stage's matches (Matches/&lt;Stage&gt;_&lt;n&gt;.json),
/// which match is chosen and the player's record of each match played (score and the three match balls), saved with
/// the game's saved data. currentMatch counts matches across the career, so a new match is the one at
/// CurrentStageMatchInfo.Length.
/// </summary>
public class StageManager : Singleton<StageManager>
{
    private const string ProgressKey = "StageProgress";

    public static Stage currentStage;
    public static int currentMatch;
    public static MatchData.Type CurrentMatchType;
    public static bool shouldIntroduceStage;
    public static int pCurrentRound;
    public static readonly MatchStateData matchStateData = new MatchStateData();

    private static readonly Dictionary<Stage, MatchData[]> sMatches = new Dictionary<Stage, MatchData[]>();
    private static MatchData sCustomMatch;

    public StageDatabase Database { get; private set; }

    public MatchInfo[] currentStageMatchInfo;

    /// <summary>The records of the map being played: the career's, or what the event sets.</summary>
    public static MatchInfo[] CurrentStageMatchInfo
    {
        get { return Instance.currentStageMatchInfo; }
        set { Instance.currentStageMatchInfo = value; }
    }

    void Awake()
    {
        RegisterSingleton(this);
        Database = Utilities.DeserializeFromXml<StageDatabase>(Resources.Load<TextAsset>("StageDatabase").text, "StageDatabase.xml", true);
        ScenarioManager.pInstance = new ScenarioManager();
        SelectCareerMatch();
    }

    /// <summary>Points the map and the match to play at the career: its saved records, the first match not yet played and its stage.</summary>
    public static void SelectCareerMatch()
    {
        CurrentStageMatchInfo = StateStorage.LoadData<List<MatchInfo>>(ProgressKey).ToArray();
        CurrentMatchType = MatchData.Type.Career;
        MatchData[] career = CareerMatches();
        currentMatch = System.Math.Min(CurrentStageMatchInfo.Length, career.Length - 1);
        currentStage = career[currentMatch].stage;
    }

    /// <summary>The stage's matches in order (none for a stage without data).</summary>
    public static MatchData[] GetMatches(Stage inStage)
    {
        MatchData[] matches;
        if (!sMatches.TryGetValue(inStage, out matches))
        {
            List<MatchData> found = new List<MatchData>();
            for (MatchData m; (m = Resources.Load<MatchData>("Matches/" + inStage + "_" + found.Count)) != null;)
            {
                found.Add(m);
            }
            matches = sMatches[inStage] = found.ToArray();
        }
        return matches;
    }

    /// <summary>Every career match, stage after stage.</summary>
    public static MatchData[] CareerMatches()
    {
        return Instance.Database.StageDataList.SelectMany(s => GetMatches(s.stage)).ToArray();
    }

    /// <summary>The match to play: the custom one set for its match type, else the career's match at currentMatch.</summary>
    public static MatchData GetMatch()
    {
        if (sCustomMatch != null && sCustomMatch.type == CurrentMatchType)
        {
            return sCustomMatch;
        }
        MatchData[] career = CareerMatches();
        return currentMatch >= 0 && currentMatch < career.Length ? career[currentMatch] : null;
    }

    public static void SetCustomMatchData(MatchData inMatch)
    {
        sCustomMatch = inMatch;
        CurrentMatchType = inMatch.type;
    }

    /// <summary>Matches of the career's stages up to and including the given one (0 for a stage not in the career).</summary>
    public static int GetMatchesTillStage(int inStage)
    {
        List<StageData> stages = Instance.Database.StageDataList;
        int index = stages.FindIndex(s => (int)s.stage == inStage);
        return stages.Take(index + 1).Sum(s => GetMatches(s.stage).Length);
    }

    /// <summary>The stage whose next stage is the given one; FTUE for the first.</summary>
    public static Stage GetPreviousStage(Stage inStage)
    {
        StageData previous = Instance.Database.StageDataList.Find(s => s._NextStage == inStage);
        return previous != null ? previous.stage : Stage.FTUE;
    }

    public string GetStagePath(Stage inStage)
    {
        StageData data = Database.GetStageDataFromStage(inStage);
        return data != null ? data._AssetPath : null;
    }

    /// <summary>Balls earned in the whole career, toward the balls a stage asks for.</summary>
    public int GetBallsEarned(Stage inStage)
    {
        return currentStageMatchInfo.Sum(m => m.matchBalls.Count(b => b));
    }

    public int GetBallsEarnedInStage(Stage inStage)
    {
        return currentStageMatchInfo.Where(m => m.stageID == (int)inStage).Sum(m => m.matchBalls.Count(b => b));
    }

    /// <summary>The score that earns the match's score ball: the top of its quest's ball range (0: none).</summary>
    public int GetMatchBallHighScoreTarget()
    {
        MatchData match = GetMatch();
        List<int> range = match != null && match._QuestData != null ? match._QuestData._Quest._BallRange : null;
        return range != null && range.Count > 0 ? range[range.Count - 1] : 0;
    }

    /// <summary>The scenario being played in the current match.</summary>
    public ScenarioData GetScenarioData()
    {
        return GetMatch().scenarios[matchStateData.currentScenario];
    }

    /// <summary>
    /// Keeps the result of the career match just played: a first play adds its record, a replay keeps the best
    /// score and every ball ever earned. Saved at once. A match played on the event's map is kept in the event's
    /// records (UserData.pEventProgress, at its map index) instead.
    /// </summary>
    public void SaveMatchResult(MatchData inMatch, int inScore, bool[] inBalls)
    {
        bool isEvent = CurrentMatchType == MatchData.Type.EVENT;
        if (inMatch.type != MatchData.Type.Career && !isEvent)
        {
            return;
        }
        List<MatchInfo> records = isEvent ? UserData.pInstance.pEventProgress : new List<MatchInfo>(currentStageMatchInfo);
        while (currentMatch >= records.Count)
        {
            records.Add(new MatchInfo { matchID = inMatch.id, stageID = (int)inMatch.stage, index = records.Count, matchBalls = new bool[(int)MatchBall.NumMatchBalls] });
        }
        MatchInfo record = records[currentMatch];
        record.highScore = (uint)System.Math.Max((int)record.highScore, inScore);
        for (int i = 0; i < inBalls.Length; i++)
        {
            record.matchBalls[i] |= inBalls[i];
        }
        currentStageMatchInfo = records.ToArray();
        if (isEvent)
        {
            UserData.Save();
            return;
        }
        StateStorage.SaveData(ProgressKey, records, true);
    }
}
