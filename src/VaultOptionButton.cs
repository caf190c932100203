/*
 * Fades the object from alpha 0 to 1 each time it is enabled, shows the particle object when the
 * fade ends, and hides it again on disable.
 */
using UnityEngine;

/// <summary>
/// Vault Option Button
/// </summary>
[RequireComponent(typeof(TweenAlpha))]
public class VaultOptionButton :  MonoBehaviour {
	
	public GameObject _ParticleSystem;
	private TweenAlpha _tweenAlpha;

	private void Awake()
	{
		 _tweenAlpha = GetComponent<TweenAlpha>();
		_tweenAlpha.enabled = false;
		_tweenAlpha.eventReceiver = gameObject;
		// The tween calls this method by name on finishing, so renaming EnableParticles breaks it.
		_tweenAlpha.callWhenFinished = "EnableParticles";
		_tweenAlpha.from = 0;
		_tweenAlpha.to = 1;
		
		if(_ParticleSystem != null)
			_ParticleSystem.SetActive(false);
		else
			Debug.LogError("Please assign _ParticleSystem under : " + name);
	}

	private void OnEnable()
	{
		// Resetting restarts the fade from alpha 0 on every enable.
		_tweenAlpha.ResetTween ();
		_tweenAlpha.enabled = true;
	}

	private void OnDisable()
	{
		if (_ParticleSystem != null)
			_ParticleSystem.SetActive (false);
	}

	private void EnableParticles() 
	{
		if(_ParticleSystem != null)
			_ParticleSystem.SetActive(true);
	}

}
