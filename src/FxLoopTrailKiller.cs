using UnityEngine;

/// <summary>
/// Resets listed particle systems and child trails so a looping effect can restart without
/// leftovers.
/// </summary>
public class FxLoopTrailKiller : MonoBehaviour 
{
	public ParticleSystem[] particleSystems;
	private TrailRenderer[] mTrailRenderers;
	private float[] mTrailTimes;
	private bool mKilled;
	
	// Use this for initialization
	void Awake () 
	{
		// Trails are collected once here, so trail renderers added or activated later are not
		// reset.
		mTrailRenderers = GetComponentsInChildren<TrailRenderer>();
		mTrailTimes = System.Array.ConvertAll(mTrailRenderers, t => t.time);
	}
	
	void Update()
	{
		// The trails get their own length back at the first Update after KillFx emptied them.
		if (mKilled)
		{
			for(int i = 0; i < mTrailRenderers.Length; ++i)
			{
				mTrailRenderers[i].time = mTrailTimes[i];
			}
			mKilled = false;
		}
	}
	
	public void KillFx()
	{
		for(int i = 0; i < particleSystems.Length; ++i)
		{
			particleSystems[i].Clear();
			particleSystems[i].time = 0;
		}
		
		for(int i = 0; i < mTrailRenderers.Length; ++i)
		{
			mTrailRenderers[i].Clear();
			// A trail time of zero makes the trail length zero until the next Update.
			mTrailRenderers[i].time = 0;
		}
		mKilled = true;
	}
}
