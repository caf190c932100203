using UnityEngine;

namespace SelneRa
{
    /// <summary>
    /// What the game needs to know about the platform it runs on.
    /// </summary>
    public class PlatformUtilities
    {
        /// <summary>
        /// The stores the game ships to; platform entries of the XML data files are named by it.
        /// </summary>
        public enum Platform
        {
            Android,
            iOS,
            Amazon
        }

        /// <summary>An iOS device runs the iOS build; any other runs the Android one.</summary>
        public static Platform GetCurrentPlatform()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer ? Platform.iOS : Platform.Android;
        }

        public static bool IsMobile()
        {
            return Application.isMobilePlatform;
        }

        /// <summary>
        /// A build that ships its data inside the app rather than fetching it from the CDN.
        /// </summary>
        public static bool IsLocalBuild()
        {
            return !PlayerPrefs.HasKey(GameConfig.CDNBuild);
        }

        public static string GetPersistentDataPath()
        {
            return Application.persistentDataPath;
        }
    }
}
