using System.Collections.Generic;
using UnityEngine;

namespace SelneRa
{
	/// <summary>
	/// Plays sound effects from Resources, one audio source per group (a new effect of a group replaces the last).
	/// </summary>
	public static class AudioController
	{
		private static readonly Dictionary<string, AudioSource> mSources = new Dictionary<string, AudioSource>();

		public static void PlaySFX(string inName, bool inLoop, string inGroup, float inVolume, float inPitch, float inDelay)
		{
			AudioSource source;
			if (!mSources.TryGetValue(inGroup, out source) || source == null)
			{
				GameObject go = new GameObject("AudioController " + inGroup);
				Object.DontDestroyOnLoad(go);
				source = mSources[inGroup] = go.AddComponent<AudioSource>();
			}
			source.clip = Resources.Load<AudioClip>(inName);
			source.loop = inLoop;
			source.volume = inVolume;
			source.pitch = inPitch;
			source.Play();
		}
	}
}
