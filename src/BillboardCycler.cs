using System.Collections.Generic;
using UnityEngine;

public class BillboardCycler : MonoBehaviour
{
	/// <summary>
	/// Ad Mode
	/// </summary>
	public enum Mode
	{
		/// <summary>
		/// Add is randomly pulled from config list everytime.
		/// </summary>
		RandomEverytime,

		/// <summary>
		/// Generate a patten at start and randomly stagger start.
		/// </summary>
		RandomRepeatingPattern,

		/// <summary>
		/// Directly name the pattern in config, ads change in order. 
		/// </summary>
		PreconfigPattern
	}

	[System.Serializable]
	public class BillboardAdGroup
	{
		public Renderer[] billboards;
	}

	public string shaderTexName = "_MainTex";

	public Mode mode = Mode.RandomRepeatingPattern;

	/// <summary>
	/// Group of billboards that should use the samae ad.
	/// </summary>
	public BillboardAdGroup[] billboardGroups;

	//Index of the ad material I'm going to change.
	public int materialIndex;

	private static System.Collections.Generic.List<Texture2D> pattern;

	/// <summary>
	/// The ads to show; the shared pattern is filled from it by the first cycler to start.
	/// </summary>
	public BillboardConfig config;

	public static event System.Action<BillboardCycler> OnStart;
	public static event System.Action<BillboardCycler> OnDestroyed;

	void Start()
	{
		if (pattern == null)
			pattern = new List<Texture2D>(config.textures);
		FinishStarting();
	}

	private void FinishStarting()
	{

		//make unique copies of the materials used. Otherwise the same renderer (shared between groups) will switch through both ads.
		foreach (BillboardAdGroup group in billboardGroups)
		{
			foreach (Renderer billboard in group.billboards)
			{
				// A fresh Material per renderer stops renderers shared between groups from
				// flipping through every group's ads.
				billboard.materials[materialIndex] = new Material( billboard.materials[materialIndex] );
			}
		}
		


		GeneratePattern();

		CycleBillboards();

		if (OnStart != null)
			OnStart(this);
	}


	void OnDestroy()
	{
		if (OnDestroyed != null)
			OnDestroyed(this);
	}

	/// <summary>
	/// Static, so every cycler advances one shared position through the pattern; three cyclers of
	/// two groups each move it six steps per full cycle.
	/// </summary>
	private static int lastIndex = 0;
	private void GeneratePattern()
	{
		if (mode == Mode.RandomEverytime)
			return;

		// Shuffles by drawing random entries into a new list until the old one is empty; a single
		// entry needs no shuffle.
		if (mode == Mode.RandomRepeatingPattern && pattern.Count > 1)
		{
			List<Texture2D> randomPattern = new List<Texture2D>();
			while (pattern.Count > 0)
			{
				int rand = Random.Range(0, pattern.Count);
				randomPattern.Add(pattern[rand]);
				pattern.RemoveAt(rand);
			}
			// The pattern is static, so the shuffled order is shared by all cyclers.
			pattern = randomPattern;
		}
	}

	public void CycleBillboards()
	{
		for (int groupIndex = 0; groupIndex < billboardGroups.Length; groupIndex++)
		{
			// One texture per group, so every renderer in a group shows the same ad.
			Texture2D tex = GetNextTexture();
			for (int rendererIndex = 0; rendererIndex < billboardGroups[groupIndex].billboards.Length; rendererIndex++)
			{
				billboardGroups[groupIndex].billboards[rendererIndex].materials[materialIndex].SetTexture(shaderTexName, tex);
			}

		}

	}

	private Texture2D GetNextTexture()
	{
		int index = GenerateNextIndex();

		return pattern[index];
	}

	private int GenerateNextIndex()
	{
		if (mode == Mode.RandomEverytime)
			return Random.Range(0, pattern.Count);
		else
		{
			// Increments before reading, so the first call after a wrap returns index 1 and slot 0
			// is reached only after a wrap.
			lastIndex++;
			if (lastIndex >= pattern.Count)
				lastIndex = 0;
			return lastIndex;
		}
	}
}
