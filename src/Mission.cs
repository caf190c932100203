/*
 * Plain data record for one mission, read and written with XmlSerializer; each attributed field
 * maps to the XML element named in its attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class Mission {
    [XmlElement("MissionType")]
    public SelneRa.MISSION_TYPE Mission_Type;

    [XmlElement("MissionStatus")]
    public bool Mission_Status;

    [XmlElement("AssetPath")]
    public List<string> Assetpath;

    [XmlElement("ObjectiveMinRange")]
    public int MissionObjectiveMinRange;

    [XmlElement("ObjectiveMaxRange")]
    public int MissionObjectiveMaxRange;

    [XmlElement("ObjectiveMultiplier")]
    public int MissionObjectiveMultiplier;

    [XmlElement("MissionObjective")]
    public int MissionObjective;

    /// <summary>
    /// Without an XmlElement attribute these fields still serialize, under their own field names.
    /// </summary>
    public bool Completed;
    public int CurrentObjective;
}
