/*
 * Settings asset loaded lazily from Resources under the name GameConfig, holding tag-to-name
 * tables for scenes and assets plus string constants for stored keys, the default language and a
 * scenario suffix. GetSceneName looks a tag up in the scene table and picks the mobile name on
 * mobile platforms when one is set, otherwise the default name.
 */
using System;
using UnityEngine;

namespace SelneRa
{
    public class GameConfig : ScriptableObject
    {
        /// <summary>
        /// Each entry maps a tag to a default name and an optional mobile-only name; SceneNames and
        /// AssetNames have the same fields.
        /// </summary>
        [Serializable]
        public class SceneNames
        {
            public string _Tag;
            public string _Default;
            public string _Mobile;
        }

        [Serializable]
        public class AssetNames
        {
            public string _Tag;
            public string _Default;
            public string _Mobile;
        }

        public SceneNames[] _Scenes;
        public AssetNames[] _Assets;

        private static GameConfig mInstance;

        public const string Mask = "DebugMask";
        public const string LogPriority = "LogPriority";

        /// <summary>
        /// Loads the asset on first access and caches it; while mInstance is still null, each
        /// access tries the load again.
        /// </summary>
        public static GameConfig pInstance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = ResourceManager.LoadFromResources<GameConfig>("GameConfig");
                }
                return mInstance;
            }
        }

        #region PlayerPref Keys

        /// <summary>
        /// Changing any key string in this region leaves data already stored under the old string
        /// unreachable through the new one.
        /// </summary>
        public const string Guestkey = "UNIQUE_ID";
        public const string GuestCreatedkey = "GuestAccCrtd";
        public const string FBLinked = "FB_Linked";

        public const string LocalTimeKey = "UseLocalTime";

        public const string CDNBuild = "CDN_BUILD";

        /// <summary>
        /// The notification status for challenge
        /// </summary>
        public const string ChallengeNotificationKey = "ShowChlngNotification";

        /// <summary>
        /// The notification status for friend requests
        /// </summary>
        public const string FriendNotificationKey = "ShowFriendNotification";

        /// <summary>
        /// The notification status for updates and offers from server
        /// </summary>
        public const string Updates_OffersNotificationKey = "ShowUpdatesOffersNotification";

        /// <summary>
        /// The key string for challenge opponents already challenged before to check the restriction on challenge
        /// </summary>
        public const string SentChallengesKey = "SentChallenges";

        /// <summary>
        /// The user id of user who exists on onesignalplayers for push notification 
        /// </summary>
        public const string OneSignaluserID = "OneSignalID";

        public const string TotalStreakKey = "TotalStreakKey";


        #endregion

        #region Localisation

        public const string DefaultLanguage = "ENGLISH";

        #endregion

        #region Scenario

        public const string StreakAppend = "_Streak";

        #endregion

        #region Scene Methods

        /// <summary>
        /// Returns null, after logging an error, for an empty tag, an empty or missing table, or an
        /// unknown tag. Tags match case-insensitively and the first matching entry wins; for
        /// example 'menu' finds an entry tagged 'Menu', and on mobile with an empty _Mobile it
        /// returns _Default.
        /// </summary>
        public static string GetSceneName(string inTag)
        {
            if (string.IsNullOrEmpty(inTag))
            {
                CGDebug.LogError("Tag is null or empty. Returning null", CGDebug.Mask.None, CGDebug.Priority.High);
                return null;
            }

            if (pInstance._Scenes == null || pInstance._Scenes.Length == 0)
            {
                CGDebug.LogError("Scenes list is empty. Please populate the necessary data.",
                    CGDebug.Mask.None, CGDebug.Priority.High);
                return null;
            }

            foreach (var item in pInstance._Scenes)
            {
                if (item._Tag.Equals(inTag, StringComparison.OrdinalIgnoreCase))
                {
                    if (PlatformUtilities.IsMobile() && !string.IsNullOrEmpty(item._Mobile))
                    {
                        return item._Mobile;
                    }
                    else
                    {
                        return item._Default;
                    }
                }
            }

            CGDebug.LogError("Could not find tag : " + inTag, CGDebug.Mask.None, CGDebug.Priority.High);
            return null;
        }

        #endregion
    }
}
