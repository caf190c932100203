/*
 * Describes one stage, filled by XmlSerializer from an element whose child names are fixed by the
 * XmlElement attributes.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace SelneRa
{
   public class StageData

   {
      /// <summary>
      /// The XML matches these strings, not the field names, so fields can be renamed freely, but
      /// editing a string stops existing XML from loading into that field.
      /// </summary>
      [XmlElement("Stage")]
      public Stage stage;
      [XmlElement("DisplayName")]
      public string _DisplayName;
      [XmlElement("RequiredBalls")]
      public int RequiredBalls;
      [XmlElement("SoftCost")]
      public int softCost;
      [XmlElement("HardCost")]
      public int hardCost;
      [XmlElement("AssetPath")]
      public string _AssetPath;
      /// <summary>
      /// Refers to the following stage by its Stage value rather than by a StageData object.
      /// </summary>
      [XmlElement("NextStage")]

      public Stage _NextStage;
   }
}
