/*
 * Pins the object each frame, in edit mode too, to its start position.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StickToPosition : BaseBehaviour
{
	Vector3 mPositionToStick = Vector3.zero;

	void Start()
	{
		mPositionToStick = transform.position;

	}

	void LateUpdate()
	{
		transform.position = mPositionToStick;
	}

}
