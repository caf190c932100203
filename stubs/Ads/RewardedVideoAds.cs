// Stand-in for the ad network SDK that plays rewarded videos: no network, the video plays at once and reports that
// it was watched to the end.
using System;
using UnityEngine;

public static class RewardedVideoAds
{
    public static void Show(string inPlacement, Action<bool> inOnClosed)
    {
        Debug.Log("Ads: rewarded video shown at " + inPlacement + ", watched to the end");
        inOnClosed(true);
    }
}
