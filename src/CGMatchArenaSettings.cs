using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arenas a match can be played in (the stage cards' data), loaded from the shipped settings file
/// (Resources/CGMatchArenaSettings.json).
/// </summary>
public class CGMatchArenaSettings : ScriptableObject
{
	/// <summary>One arena: its stage id and name, entry fee, play time in seconds, prizes, unlock level and card colours.</summary>
	[Serializable]
	public class CGMatchAreana
	{
		public int _Id;
		public string _Name;
		public bool _IsAvailableToPlay;
		public int _UnlocksAtLevel;
		public int _BetAmount;
		public int _WinnerAmount;
		public int _RunnerUpAmount;
		public int _PlayDuration;
		public string _IconPath;
		public Color _NormalColor = Color.white;
		public Color _HoverColor = Color.white;
		public Color _PressedColor = Color.white;
	}

	public List<CGMatchAreana> _Arenas = new List<CGMatchAreana>();

	public static CGMatchArenaSettings Load()
	{
		return Resources.Load<CGMatchArenaSettings>("CGMatchArenaSettings");
	}

	/// <summary>The arena a room plays: the one its stage property names.</summary>
	public static CGMatchAreana GetArena(RoomInfo inRoom)
	{
		return Load()._Arenas.Find(arena => Equals(arena._Id, inRoom.CustomProperties[SelneRa.Matchmaking.MatchmakingProperties.Stage]));
	}
}
