/*
 * Spins the sprite about its local z axis every frame and fades it from alpha 0 to 1 each time it
 * is enabled, optionally starting at a random angle.
 */
using UnityEngine;

[RequireComponent(typeof(TweenAlpha))]
public class SpriteRotator : MonoBehaviour 
{
	TweenAlpha _tweenAlpha;
	public float rotationSpeed = 1f;
	public bool randomStartRotation = true;

	Vector3 _rotationAxis = new Vector3(0,0,1);

	void Awake()
	{
		_tweenAlpha = GetComponent<TweenAlpha>();

		if(_tweenAlpha == null)
		{
			_tweenAlpha = gameObject.AddComponent<TweenAlpha>();
		}
		
		// Left disabled here so that OnEnable resets and starts it, replaying the fade on every
		// enable.
		_tweenAlpha.enabled = false;
		_tweenAlpha.from = 0f;
		_tweenAlpha.to = 1f;
	}

	void Start()
	{ 
		if(randomStartRotation)
		{
			RandomizeStartRotation();
		}
	}
	void OnEnable()
	{
		_tweenAlpha.ResetTween();
		_tweenAlpha.enabled = true;
	}

	void Update()
	{
		transform.Rotate(_rotationAxis, Time.deltaTime * rotationSpeed);
	}

	void RandomizeStartRotation()
	{
		int r = Random.Range(0, 361);

		transform.localEulerAngles = new Vector3(0, 0, r);
	}

}
