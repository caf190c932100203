using UnityEngine;

/// <summary>
/// Resets listed particle systems and child trails so a looping effect can restart without
/// leftovers.
/// </summary>
public class FxLoopTrailKiller : MonoBehaviour 
{
	public ParticleSystem[] particleSystems;
	private TrailRenderer[] mTrailRenderers;
	
	// Use this for initialization
	void Awake () 
	{
		// Trails are collected once here, so trail renderers added or activated later are not
		// reset.
		mTrailRenderers = GetComponentsInChildren<TrailRenderer>();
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
			// A trail time of zero makes the trail length zero.
			mTrailRenderers[i].time = 0;
		}
	}
}
