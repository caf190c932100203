/*
 * Each LateUpdate branches on a private ShotCameraPhase field across Approach, BulletTime and
 * Shot, with no work in any branch.
 */
using UnityEngine;

public class ShotCamera : MonoBehaviour
{
	private ShotCameraPhase phase;
	
	// Use this for initialization
	void Awake ()
	{
	}
	
	void LateUpdate()
	{
		switch ( phase )
		{
		case ShotCameraPhase.Approach:
			break;
		case ShotCameraPhase.BulletTime:
			break;
		case ShotCameraPhase.Shot:
			break;
		}
	}
}
