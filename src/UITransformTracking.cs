/*
 * Keeps a UI object over a scene transform by projecting the target to screen space through the
 * scene camera and back through the UI camera, keeping its own z.
 */
using UnityEngine;

public class UITransformTracking : MonoBehaviour
{
	public Camera sceneCamera; 
	public Camera uiCamera;
	public Transform target;
	public Vector3 worldOffset;
	public Vector3 pixelOffset;
	public float smoothSpeed = 7.5f;

	private Vector3 _screenPosition;
	private Transform _transform;

	void Awake()
	{
		_transform = transform;
	}

	void Update()
	{
		if(!target || !sceneCamera || !uiCamera)
		return;

		Vector3 targetPos = sceneCamera.WorldToScreenPoint(target.position);
		_screenPosition = new Vector3(targetPos.x, targetPos.y, _transform.position.z);

		// A Lerp factor of deltaTime × 7.5 is about 0.125 at 60 fps, closing an eighth of the gap
		// each frame.
		_transform.position = Vector3.Lerp(_transform.position, uiCamera.ScreenToWorldPoint(_screenPosition + pixelOffset) + worldOffset, Time.deltaTime * smoothSpeed);
	}
}
