using UnityEngine;

/// <summary>
/// Viewport is a convenient tool that sets up a viewport rect on the camera.
/// This becomes necessary if you want to have a scrolling view, enabling and disabling
/// only visible widgets to improve performance.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera used to project the corner transforms to the screen. Defaults to the main camera.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Transform to match up the viewport with (for example, a scroll view's clipping panel).
	/// </summary>

	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	Camera mCam;

	/// <summary>
	/// Cache the camera component.
	/// </summary>

	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's viewport rectangle as needed.
	/// </summary>

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so the bottom corner gives the rect's y. Example: on a
				// 1000x800 screen, corners at (100,600) and (500,200) give (0.1, 0.25, 0.4, 0.5).
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

				// Keeps the world scale that a full-screen camera of size fullSize would have.
				float ratio = fullSize * rect.height;

				if (rect != mCam.rect)
					mCam.rect = rect;

				if (mCam.orthographicSize != ratio)
					mCam.orthographicSize = ratio;

				mCam.enabled = true;
			}
			else
			{
				// Only topLeft's active state decides whether this camera renders.
				mCam.enabled = false;
			}
		}
	}
}
