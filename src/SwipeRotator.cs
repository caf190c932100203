/*
 * Turns the object about its y axis while the user drags and lets it coast to a stop after
 * release. UserInput's drag and release events switch a small state machine between a Tracking
 * coroutine, which rotates by the drag delta and records a velocity, and a Throwing coroutine,
 * which shrinks that velocity by friction each frame. Events are heard only between Init and
 * DeInit.
 */
using UnityEngine;
using System.Collections;

public class SwipeRotator : MonoBehaviour 
{
	public bool InitOnAwake;
	private enum SwipeState {None, Tracking, Throwing}
	private SwipeState _currentState;

	public float multiplier = 1f;
	public float friction = 0.85f;
	
	public Vector2 dragMultiplier = new Vector2(0.45f, 0.45f);
	Vector2 previousTouchPosition = Vector2.zero;
	Vector2 velocity = Vector2.zero;

	float velocityMultiplier = 0.5f;

	/// <summary>
	/// Coroutines are started and stopped by these names, because StopCoroutine with a string only
	/// stops coroutines that StartCoroutine started with the same string.
	/// </summary>
	string tracking = "Tracking";
	string throwing = "Throwing";

	public void Awake()
	{
		if(InitOnAwake)
		Init();

	}

	public void OnDestory()
	{
		DeInit();
	}

	public void Init()
	{
		enabled = true;

		RegisterEvents();
	}

	public void DeInit()
	{
		UnregisterEvents();

		StopAllCoroutines();

		_currentState = SwipeState.None;

		this.enabled = false;
	}

	IEnumerator Tracking()
	{
		while(this.enabled)
		{
			if(UserInput.IsDrag)
			{
				if(previousTouchPosition != UserInput.GetPosition())
				{
					Vector2 delta = -UserInput.DeltaPosition;
					
					transform.Rotate(new Vector3(0f, delta.x * dragMultiplier.x, 0f));
					
					// Horizontal screen movement feeds velocity.y, the only part Throwing uses;
					// moving from x 100 to x 80 gives (100 - 80) × 0.5 = 10.
					velocity.y = (previousTouchPosition.x - UserInput.GetPosition().x) * velocityMultiplier;
					velocity.x = (previousTouchPosition.y - UserInput.GetPosition().y) * velocityMultiplier;

					previousTouchPosition = UserInput.GetPosition();
				}
				yield return 0;
			}
			yield return 0;
		}
	}

	IEnumerator Throwing()
	{
		while(this.enabled)
		{
			velocity *= friction;

			transform.Rotate(new Vector3(0f, velocity.y * dragMultiplier.x, 0f));
			
			// Vector2 equality is approximate, so at friction 0.85 a speed of 10 drops inside its
			// tolerance after about 85 frames and the coroutine ends.
			if(velocity == Vector2.zero)
			{
				_currentState = SwipeState.None;
				yield break;
			}
			yield return 0;
		}
	}

	void HandleOnDragEvent(Vector2 delta)
	{
		if(!gameObject.activeInHierarchy)
			return;
		
		if(_currentState == SwipeState.Tracking)
			return;

		_currentState = SwipeState.Tracking;

		// The new drag's first step measures from where this drag began, not where the last one ended.
		previousTouchPosition = UserInput.GetPosition() - delta;

		StopCoroutine(throwing);
		
		StartCoroutine(tracking);
	}

	void HandleOnReleaseEvent()
	{
		if(!gameObject.activeInHierarchy)
			return;

		if(_currentState == SwipeState.Throwing)
			return;

		_currentState = SwipeState.Throwing;
		
		StopCoroutine(tracking);
		
		StartCoroutine(throwing);
	}

	void OnDestroy() 
	{
		UnregisterEvents();
	}

	void RegisterEvents()
	{
		UserInput.OnDragEvent += HandleOnDragEvent;
		UserInput.OnReleaseEvent += HandleOnReleaseEvent;
	}

	void UnregisterEvents()
	{
		UserInput.OnDragEvent -= HandleOnDragEvent;
		UserInput.OnReleaseEvent -= HandleOnReleaseEvent;
	}
}
