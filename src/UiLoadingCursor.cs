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

	/// <summary>Shows or hides the cursor; inBlockClicks also holds button clicks back while it shows.</summary>
	public static void Show(bool inShow, bool inBlockClicks = false)
	{
		if (mInstance != null)
		{
			mInstance.gameObject.SetActive(inShow);
		}
		if (inBlockClicks)
		{
			UIButton.pBlockEvents = inShow;
		}
	}

	public static bool IsActive()
	{
		return mInstance != null && mInstance.gameObject.activeInHierarchy;
	}
}
