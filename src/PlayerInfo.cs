/*
 * Maps quest configuration XML onto plain classes: a QuestData root lists quests, and each quest
 * carries a match ID, reward sets, a ball range and round data. QuestCollectData keeps a runtime
 * collect tally beside its serialized fields. CarrierInfo returns empty strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

public class CarrierInfo
{
    public static string GetCarrierName ()
    {
        return string.Empty;
    }

    public static string GetIsoCountryCode ()
    {
        return string.Empty;
    }
}

[XmlRoot("QuestData")]
public class QuestData
{
    [XmlElement("Quest")] public List<CGQuest> _CGQuest;
}

public class RoundBasedEnergy
{
    [XmlElement("RoundEnergyCost")] public int _LivesDeduction;
    [XmlElement("ReduceOnLevelComplete")] public bool _ReduceLivesOnLevelComplete = false;
}

public class ArrayOfBallRewards
{
    [XmlElement("CollectibleRewards")] public List<CollectibleRewards> _CollectibleRewards;
}

[Serializable]
public class CollectibleRewards
{
    [XmlElement("BallRewardType")] public ItemListType _RewardType;
    [XmlElement("BallReward")] public string _Reward;
}

public class CGQuest
{
    [XmlElement("MatchID")] public int _MatchID;
    [XmlElement("ArrayOfBallRewards")] public List<ArrayOfBallRewards> _BallRewards;
    /// <summary>
    /// XmlArray nests the integers inside a single BallRange element, unlike the XmlElement lists,
    /// whose items repeat inline.
    /// </summary>
    [XmlArray("BallRange")] public List<int> _BallRange;
    [XmlElement("QuestRoundData")] public List<QuestRoundData> _QuestRoundData;
}

[Serializable]
public class QuestCollectData
{
    [XmlElement("CollectibleType")] public CollectibleType _Type;
    [XmlElement("CollectCount")] public int _CollectCount;
    /// <summary>
    /// Private, so XmlSerializer neither reads nor writes it. It changes only through OnCollect and
    /// Reset, independent of _CollectCount.
    /// </summary>
    private int mCollectCount;

    public QuestCollectData ()
    {
        Reset ();
    }

    /// <summary>
    /// Adds with no bounds check, so a negative value lowers the tally. Two default calls then
    /// OnCollect(3) give 5.
    /// </summary>
    public void OnCollect (int inValue = 1)
    {
        mCollectCount += inValue;
    }

    public int GetCollectCount ()
    {
        return mCollectCount;
    }

    public void Reset ()
    {
        mCollectCount = 0;
    }
}
