namespace SelneRa
{
    /// <summary>
    /// The rewarded video ads' rules, from the game's settings: how many a day each reward allows and what each gives.
    /// </summary>
    public static class CGAdManager
    {
        /// <summary>The localization key of the reward popup's text.</summary>
        public static string pVideoRewardsText
        {
            get { return "video_reward_text"; }
        }

        public static int GetMaxRewardsAdsPerDay(VideoRewardTypes inType)
        {
            return GameDataConfig.GetInt("MaxRewardAds" + inType, 3);
        }

        public static int GetRewardValueForType(VideoRewardTypes inType)
        {
            return GameDataConfig.GetInt("VideoReward" + inType, 1);
        }
    }
}
