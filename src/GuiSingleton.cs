using UnityEngine;

/// <summary>
/// A panel the scene holds once; Instance finds it even while it is hidden (inactive).
/// </summary>
public class GuiSingleton<T> : GuiPanel where T : GuiPanel
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				T[] panels = Resources.FindObjectsOfTypeAll<T>();
				mInstance = panels.Length > 0 ? panels[0] : null;
			}
			return mInstance;
		}
	}

	public static bool HasInstance()
	{
		return Instance != null;
	}
}
