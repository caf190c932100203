/*
 * Fades the alpha of the material's _TintColor each time the object is enabled. It stays hidden
 * for delayTime, fades in, holds at full for holdTime, fades out, then stays at zero, timed in
 * real time.
 */
using UnityEngine;

public class GoalVisualizerAnimation : MonoBehaviour
{
	private float timeEnabled = 0.0f;
	
	public float delayTime = 0.0f;
	
	public float fadeInTime = 0.3f;
	public float holdTime = 0.4f;
	public float fadeOutTime = 0.3f;
	
	// Use this for initialization
	void OnEnable ()
	{
		timeEnabled = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color currentColor = GetComponent<Renderer>().material.GetColor ("_TintColor");
		
		float timeSinceStart = Time.realtimeSinceStartup - timeEnabled;
		float alpha = 0.0f;
		
		// With the defaults and no delay, alpha is 0.5 at 0.15 s, 1 from 0.3 s to 0.7 s, and back
		// to 0.5 at 0.85 s.
		if (timeSinceStart < delayTime)
			alpha = 0.0f;
		else if (timeSinceStart < delayTime + fadeInTime)
			alpha = (timeSinceStart - delayTime) / (fadeInTime);
		else if (timeSinceStart < delayTime + fadeInTime + holdTime)
			alpha = 1.0f;
		else
		{
			alpha = (timeSinceStart - (delayTime + fadeInTime + holdTime)) / (fadeOutTime);
			alpha = Mathf.Max(0.0f, 1.0f - alpha);
		}
		
		currentColor.a = Mathf.Lerp(0.0f, 1.0f, alpha);
		
		GetComponent<Renderer>().material.SetColor ("_TintColor", currentColor);
	}
}
