/*
 * Once, on the first Update, scales by screen width over _Width, then disables itself; 1536 over
 * 768 doubles.
 */
using UnityEngine;

public class UiScaler : BaseBehaviour
{
	public float _Width = 768f;
	public float _Height = 1024f;

	void Start()
	{
	}

	void Update()
	{
		Vector3 oldScale = transform.localScale;

		float rate = UIDisplay.ScreenWidth / _Width;

		oldScale *= rate;
		transform.localScale = oldScale;

		enabled = false;
	}
}
