/*
 * Raises the static OnAnimationComplete event each time AnimationDone is called, if it has
 * subscribers.
 */
using UnityEngine;
using System;

public class GoalieAnimationEventAnnouncer : MonoBehaviour {

	public static event Action OnAnimationComplete;

	public void AnimationDone () {
		if (OnAnimationComplete != null)
			OnAnimationComplete();
	}
}
