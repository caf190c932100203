using System.Xml.Serialization;
using SelneRa;
using UnityEngine;

/// <summary>
/// The product's settings file (Resources/ProductConfig.xml): the addresses of the game's web services.
/// </summary>
[XmlRoot(ElementName = "ProductConfig", Namespace = "")]
public class ProductConfig
{
    public string GlobalLeaderboard;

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
}
