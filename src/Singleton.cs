using UnityEngine;

/// <summary>
/// Base of a scene object of which one copy serves the game: the copy registers itself and is then reached
/// through Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            return mInstance;
        }
    }

    protected void RegisterSingleton(T inInstance)
    {
        mInstance = inInstance;
    }
}
