/*
 * Classes that XmlSerializer maps to a FreeKickMiniGameData document. It holds a retry cost,
 * continue costs, a consolation percentage and reward cards. Each card is a list of stages, and
 * each stage has probability values, a reward amount, a currency type and a subtype.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[System.Serializable]
public class MiniGameStageData
{
    /// <summary>
    /// XmlElement on a list makes each item a repeated sibling element named Probability, with no
    /// wrapping array element.
    /// </summary>
    [XmlElement("Probability")]
    public List<int> Probability;

    [XmlElement("Reward")]
    public int Reward;

    [XmlElement("Type")]
    public CurrencyType Type;

    [XmlElement("SubType")]
    public string SubType;
}
[System.Serializable]
public class MiniGameRewardData
{
    [XmlElement("MiniGameStageData")]
    public List<MiniGameStageData> StageData;
}

[System.Serializable]
public class MiniGameContinueCost
{
    public int Cost;

    public CurrencyType CurrencyType;
}

[Serializable]
[XmlRoot("FreeKickMiniGameData")]
public class FreeKickMiniGameData
{
    public float ConsolationPrecentage;

    public int RetryCost;

    [XmlElement("ContinueCost")]
    public List<MiniGameContinueCost> ContinueCost;

    [XmlElement("MiniGameCard")]
    public List<MiniGameRewardData> MiniGameCard;
}
