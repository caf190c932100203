using UnityEngine;

/// <summary>
/// Base of the scene's single managers: the one that registers itself in Awake is the Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T Instance
	{
		get { return mInstance; }
	}

	protected void RegisterSingleton(T inInstance)
	{
		mInstance = inInstance;
	}
}
