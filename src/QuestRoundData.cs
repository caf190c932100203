/// <summary>A round of a quest as the quest file (QuestData.xml) holds it: a RoundData under its XML name.</summary>
public class QuestRoundData : RoundData
{
}
