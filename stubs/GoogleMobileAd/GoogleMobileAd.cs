// Stand-in for the Google Mobile Ad plugin (rewarded video and interstitial): a rewarded video and an interstitial
// are always loaded. Showing either only prints it; a rewarded video then counts as watched and closed.
// OnRewardedVideoLoaded is never raised.
using System;

public static class GoogleMobileAd
{
    public static event Action OnRewardedVideoLoaded;
    public static event Action OnRewardedVideoAdClosed;
    public static event Action OnRewardedVideoWatched;

    /// <summary>A rewarded video is always loaded.</summary>
    public static bool IsRewardedVideoReady { get { return true; } }

    /// <summary>An interstitial is always loaded.</summary>
    public static bool IsInterstitialReady { get { return true; } }

    public static void ShowRewardedVideo()
    {
        UnityEngine.Debug.Log("[GoogleMobileAd] rewarded video played");
        OnRewardedVideoWatched?.Invoke();
        OnRewardedVideoAdClosed?.Invoke();
    }

    public static void ShowInterstitialAd() { UnityEngine.Debug.Log("[GoogleMobileAd] interstitial shown"); }
}
