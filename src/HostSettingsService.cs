/*
 * Defines the XML layout of host settings for XmlSerializer: a HostSettings root carrying host
 * identity, one challenge setup and repeated gifting setups.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Networking;

[XmlRoot("HostSettings")]
public class HostSettings
{
    /// <summary>
    /// Each name becomes its own HostNames element directly under the root, with no wrapping list
    /// element; GiftingSetups repeats the same way.
    /// </summary>
    [XmlElement("HostNames")]
    public List<string> HostNames;

    [XmlElement("HostUserID")]
    public string HostUserID;

    [XmlElement("HostCountry")]
    public string HostCountry;

    [XmlElement("HostIcon")]
    public string HostIcon;

    [XmlElement("HostChallengeSetup")]
    public HostChallengeSetup Challenge;

    [XmlElement("HostGiftingSetUp")]
    public List<HostGiftingSetUp> GiftingSetups;

}


public class HostGiftingSetUp
{
    [XmlElement("FirstTimeDelay")]
    public int FirstTimeDelay;

    [XmlElement("GiftingFrequency")]
    public int GiftingFrequency;

    [XmlElement("GiftingQuantity")]
    public int GiftingQuantity;

    /// <summary>
    /// Read from the NotificationFrequency element, not one named after the field.
    /// </summary>
    [XmlElement("NotificationFrequency")]
    public int NotificationTimer;

    [XmlElement("NotificationID")]
    public int NotificationID;

    /// <summary>
    /// Appears in XML as the enum member's name.
    /// </summary>
    [XmlElement("GiftingType")]
    public CurrencyType GiftingType;
}

public class HostChallengeSetup
{
    [XmlElement("ChallengesFrequency")]
    public int ChallengesFrequency;

    [XmlElement("NotificationFrequency")]
    public int ChallengeNotificationTime;

    [XmlElement("NotificationID")]
    public int ChallengeNotificationID;

    [XmlElement("AllowedStages")]
    public int[] AllowedStages;
}
