using UnityEngine;

/// <summary>
/// The product's name and version as the game reports them (the settings asset in Resources).
/// </summary>
public class ProductSettings : ScriptableObject
{
    public string _AppName;

    private static ProductSettings mInstance;

    public static ProductSettings pInstance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = Resources.Load<ProductSettings>("ProductSettings");
            }
            return mInstance;
        }
    }

    public static string GetProductVersion()
    {
        return Application.version;
    }
}
