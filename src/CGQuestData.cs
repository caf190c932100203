using System.Collections.Generic;

/// <summary>The quest of the match being played, as the quest file gives it: its rounds in order and its ball range.</summary>
public class CGQuestData
{
    public readonly CGQuest _Quest;
    public readonly List<RoundData> _RoundData;

    public CGQuestData(CGQuest inQuest)
    {
        _Quest = inQuest;
        _RoundData = (inQuest._QuestRoundData ?? new List<QuestRoundData>()).ConvertAll<RoundData>(r => r);
    }

    public int GetNumberOfRounds()
    {
        return _RoundData.Count;
    }
}
