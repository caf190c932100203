/*
 * A serializable record with no logic that bundles a notification's kind, players, artwork path,
 * room and arena targets, challenge details and priority.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

namespace SelneRa
{
   [Serializable]
   public class Notification
   {
      public NotificationType _Type;
      public List<CGPlayerInfo> _Players;
      public string _TexturePath;
      public bool _IgnoreNoShowZone;
      public RoomInfo _RoomToJoin;
      public CGMatchArenaSettings.CGMatchAreana _Arena;
      /// <summary>
      /// Challenge fields start empty rather than null, so they can be read without a null check.
      /// </summary>
      public string _ChallengeID = string.Empty;
      public string _ChallengeText = string.Empty;
      public int _Priority;
   }
}
