// Stand-in for the Google Mobile Ad plugin (rewarded video and interstitial): no ad is ever loaded here, so none is ready
// and these events are never raised.
using System;

public static class GoogleMobileAd
{
    public static event Action OnRewardedVideoLoaded;
    public static event Action OnRewardedVideoAdClosed;
    public static event Action OnRewardedVideoWatched;

    /// <summary>No rewarded video is ever loaded.</summary>
    public static bool IsRewardedVideoReady { get { return false; } }

    /// <summary>No interstitial is ever loaded.</summary>
    public static bool IsInterstitialReady { get { return false; } }

    public static void ShowRewardedVideo() { UnityEngine.Debug.Log("[GoogleMobileAd] rewarded video asked: none loaded"); }

    public static void ShowInterstitialAd() { UnityEngine.Debug.Log("[GoogleMobileAd] interstitial asked: none loaded"); }
}
