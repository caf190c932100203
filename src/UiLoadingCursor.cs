using UnityEngine;

/// <summary>
/// The busy cursor shown while the game waits on the network.
/// </summary>
public class UiLoadingCursor : MonoBehaviour
{
	private static UiLoadingCursor mInstance;

	void Awake()
	{
		mInstance = this;
	}

	public static bool IsActive()
	{
		return mInstance != null && mInstance.gameObject.activeInHierarchy;
	}
}
