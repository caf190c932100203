using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The objectives of one round of a match's quest: goals to score, score to reach, stars and items to collect
/// (0: no such objective).
/// </summary>
[Serializable]
public class RoundData
{
    [XmlElement("Goals")] public int _Goals;
    [XmlElement("Score")] public int _Score;
    [XmlElement("CollectStarsCount")] public int _CollectStarsCount;
    [XmlElement("CollectData")] public List<QuestCollectData> _CollectData = new List<QuestCollectData>();
}
