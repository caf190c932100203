namespace SelneRa
{
    /// <summary>
    /// Shows the ad network's rewarded videos and tells the caller how the video ended.
    /// </summary>
    public static class RenbevikAdManager
    {
        /// <summary>The handler gets AdCloseFinish when the video was watched to the end, else AdCloseAborted; the
        /// sender is the reward type.</summary>
        public static void ShowRewardAds(VideoRewardTypes inType, AdStateHandler inHandler, string inPlacement)
        {
            RewardedVideoAds.Show(inPlacement, finished => inHandler(inType, finished ? AdState.AdCloseFinish : AdState.AdCloseAborted));
        }
    }
}
