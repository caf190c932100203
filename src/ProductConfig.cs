using System.Xml.Serialization;
using SelneRa;
using UnityEngine;

/// <summary>
/// The product's settings file (Resources/ProductConfig.xml): the addresses of the game's web services and each
/// platform's app-update notice.
/// </summary>
[XmlRoot(ElementName = "ProductConfig", Namespace = "")]
public class ProductConfig
{
    public string GlobalLeaderboard;
    public VersionUpdateInfo[] PlatformVersions;

    private static ProductConfig mInstance;

    public static ProductConfig pInstance
    {
        get
        {
            if (mInstance == null)
            {
                TextAsset file = ResourceManager.LoadFromResources<TextAsset>("ProductConfig");
                mInstance = Utilities.DeserializeFromXml<ProductConfig>(file.text, "ProductConfig.xml", true);
            }
            return mInstance;
        }
    }

    public string ZonedLeaderboard;
    public string BuddySystem;

    /// <summary>The key the web requests are signed with; the backend checks them with the same key.</summary>
    public string WebServiceSecret;
}
