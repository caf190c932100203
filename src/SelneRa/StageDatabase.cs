/*
 * Holds the stage records deserialized under a StageDataBase XML root and looks them up by stage
 * or by the stage's string form. Each lookup scans the list in order and returns the first match.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelneRa
{
   [XmlRootAttribute("StageDataBase")]
   public class StageDatabase
   {
      [XmlElement("StageData")]
      public List<StageData> StageDataList;


      public StageData	GetStageDataFromID(string id)
      {
         if (StageDataList != null)
         {
            // Matches the stage's ToString text exactly and case-sensitively, so the id must be
            // spelt as the stage prints.
            return StageDataList.Find(item => { return item.stage.ToString().Equals(id); });
         }

         // A null list and an absent stage both give null.
         return null;
      }

      public StageData GetStageDataFromStage(Stage inStage)
      {
         if (StageDataList != null)
         {
            return StageDataList.Find(item => { return item.stage == inStage; });
         }

         return null;
      }

      public string GetDisplayName(Stage inStage)
      {
         if (StageDataList != null)
         {
            int count = StageDataList.Count;
            StageData stageData;
            for (int i = 0; i < count; i++)
            {
               stageData = StageDataList[i];
               if (stageData.stage == inStage)
               {
                  return stageData._DisplayName;
               }
            }
         }

         // A missing list, an absent stage and a blank display name all yield the empty string, so
         // callers cannot tell these cases apart.
         return string.Empty;
      }
   }
}
