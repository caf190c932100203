using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace SelneRa
{
    /// <summary>
    /// The web services' request settings, read from Resources/WebServiceConfig.xml on first use: per service path,
    /// a time-out and a retry count.
    /// </summary>
    [XmlRoot(ElementName = "WebServiceConfig", Namespace = "")]
    public class WebServiceConfig
    {
        public List<WSConfig> Services = new List<WSConfig>();

        private static WebServiceConfig mInstance;

        public static bool pIsReady
        {
            get { return mInstance != null; }
        }

        /// <summary>The settings of the service at the URL's path; null when the file names none for it.</summary>
        public static WSConfig GetConfig(string inURL)
        {
            if (mInstance == null)
            {
                TextAsset file = ResourceManager.LoadFromResources<TextAsset>("WebServiceConfig");
                mInstance = Utilities.DeserializeFromXml<WebServiceConfig>(file.text, "WebServiceConfig.xml", true);
            }
            Uri uri;
            string path = Uri.TryCreate(inURL, UriKind.Absolute, out uri) ? uri.AbsolutePath : inURL;
            return mInstance.Services.Find(service => service.URL == path);
        }
    }
}
