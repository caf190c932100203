using System.Collections.Generic;
using JsonFx.Json;
using SelneRa;
using UnityEngine;

/// <summary>
/// The play-with-friends mode. The challenges this player sent wait for a reply in a list kept in PlayerPrefs.
/// </summary>
public class PWFModeManager : MonoBehaviour
{
	private const string mSentChallengesKey = "SentChallenges";

	public static List<CGChallengeData> GetSavedChallenges()
	{
		string json = PlayerPrefs.GetString(mSentChallengesKey, null);
		return string.IsNullOrEmpty(json) ? new List<CGChallengeData>() : new List<CGChallengeData>(JsonReader.Deserialize<CGChallengeData[]>(json));
	}

	public static void SaveToSentChallenges(List<CGChallengeData> inChallenges)
	{
		PlayerPrefs.SetString(mSentChallengesKey, JsonWriter.Serialize(inChallenges.ToArray()));
		PlayerPrefs.Save();
	}

	public static PWFModeManager pInstance { get; private set; }

	void Awake()
	{
		pInstance = this;
	}

	/// <summary>Joins a friend's challenge room to play the one-against-one match there (with the 1v1 match's manager,
	/// started for it when there is none).</summary>
	public void JoinRoom(RoomInfo inRoom)
	{
		OneVsOneMatchManager match = FindObjectOfType<OneVsOneMatchManager>();
		if (match == null)
		{
			match = new GameObject("OneVsOneMatchManager").AddComponent<OneVsOneMatchManager>();
			match.Init();
		}
		match.JoinPrivateRoom(inRoom);
	}
}
