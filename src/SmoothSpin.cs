using UnityEngine;

public class SmoothSpin : BaseBehaviour 
{
	public Vector3 rotationAxis;
	public Space space;
	public bool ignoreTimeScale;
	
	private float _lastTime;
	
	/// <summary>
	/// Degrees per second around rotationAxis.
	/// </summary>
	public float angularVelocity = 1f;

	void OnEnable ()
	{
		_lastTime = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () 
	{
		float deltaTime;
		if ( ignoreTimeScale )
		{
			// _lastTime is set when the component is enabled, so the first real-time step covers only the time since then.
			deltaTime = Time.realtimeSinceStartup - _lastTime;
			_lastTime = Time.realtimeSinceStartup;
		}
		else
		{
			deltaTime = Time.deltaTime;
		}
		
		// With ignoreTimeScale on, spinning continues while the game is paused by timeScale.
		transform.Rotate( rotationAxis, angularVelocity * deltaTime, space );
	}
	
	public void SetAxis( Vector3 axis )
	{
		
	}
	
	public void Stop()
	{
		
	}
}
