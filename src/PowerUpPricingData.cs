/*
 * Holds power-up unlock, cost, icon and booster pricing data. BoosterPricingData is the XML root:
 * its repeated BoosterData elements become PowerUpUsageDetail entries, and each entry carries
 * repeated PowerUpCostDetail options and a runtime use counter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Resources;
using System.Xml.XPath;

[System.Serializable]
public class PowerUpUnLockData
{
    public int _UnlocksAtLevelIdx;
    public PowerupType _Type = PowerupType.Undefined;
}

[System.Serializable]
public class PowerUpCostDetail
{
    [XmlElement("CurrencyType")]
    public CurrencyType _CurrencyType;

    [XmlElement("Cost")]
    public int _Cost;

    //Count of PowerUp to granted by using this powerUp
    [XmlElement("NumOfCharges")]
    public int _NumberOfCharges;

    [XmlElement("Duration")]
    public float _Duration;
}

[System.Serializable]
public class PowerUpIconDetail
{
    public PowerupType _Type;
    public string _SpriteName;
}

[XmlRoot("BoosterPricingData")]
public class BoosterPricingData
{
    /// <summary>
    /// XmlElement on a list maps each item to a repeated sibling BoosterData element, with no
    /// wrapping element.
    /// </summary>
    [XmlElement("BoosterData")]
    public List<PowerUpUsageDetail> _BoosterData;

    /// <summary>
    /// XmlSerializer runs field initializers, so the value stays at 10 when the XML omits this
    /// element.
    /// </summary>
    [XmlElement("CountDownHoldTime")]
    public float _CountDownHoldTime = 10f;
}

[System.Serializable]
public class PowerUpUsageDetail
{
    [XmlElement("PowerupType")]
    public PowerupType _Type = PowerupType.Undefined;

    [XmlElement("SpriteName")]
    public string _SpriteName;

    [XmlElement("Description")]
    public string _Description;

    [XmlElement("PercentageIncreaseInStat")]
    public float _PercentageIncreaseInStat;

    [XmlElement("ShowInShop")]
    public bool _ShowInShop = true;

    [XmlElement("IsActiveBooster")]
    public bool _IsActiveBooster = true;

    [XmlElement("PowerUpCostDetail")]
    public List<PowerUpCostDetail> _CostDetail;

    /// <summary>
    /// Because this field is private, neither XmlSerializer nor Unity stores it. It starts at zero
    /// on each load and only grows through PowerUpUsed until ResetUses.
    /// </summary>
    private int mUsed = 0;

    public void PowerUpUsed()
    {
        ++mUsed;
    }

    public int GetUsedCount()
    {
        return mUsed;
    }

    public void ResetUses()
    {
        mUsed = 0;
    }

}
