using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The game's ads. The welcome pack is the purchase that removes ads (its dialog carries the
    /// no-ads badge), so ads stop once it is bought.
    /// </summary>
    public class AdvManager : WelrinorSingleton<AdvManager>
    {
        /// <summary>
        /// Dollars paid that make the premium factor 1.
        /// </summary>
        private const float PREMIUM_DOLLARS = 20f;

        /// <summary>
        /// When the last interstitial was shown, in seconds since startup; null before the first.
        /// </summary>
        private float? lastAdShownAt;

        /// <summary>
        /// What the rewarded video being shown gives once it was watched.
        /// </summary>
        private System.Action pendingReward;

        /// <summary>
        /// How much of a paying player this is, from 0 (never paid) to 1 (paid PREMIUM_DOLLARS or
        /// more).
        /// </summary>
        public float GetPremimumFactor()
        {
            return Mathf.Clamp01(LocalAnalytics.Instance.GetDollarsInAppPurchase() / PREMIUM_DOLLARS);
        }

        /// <summary>
        /// Seconds since the last interstitial; float.MaxValue while none was shown.
        /// </summary>
        public float GetLastAdShownDeltaSec()
        {
            return lastAdShownAt.HasValue ? Time.realtimeSinceStartup - lastAdShownAt.Value : float.MaxValue;
        }

        /// <summary>
        /// Shows an interstitial after delay seconds when one is loaded and ads are not removed.
        /// </summary>
        public void ShowInterstitial(float delay = 0)
        {
            if (!CanShowAds())
            {
                return;
            }
            if (!GoogleMobileAd.IsInterstitialReady)
            {
                WelrinorLog.Warn("No interstitial to show");
                return;
            }
            lastAdShownAt = Time.realtimeSinceStartup;
            LeanTween.delayedCall(gameObject, delay, GoogleMobileAd.ShowInterstitialAd);
        }

        /// <summary>
        /// True unless the player has bought the welcome pack, which removes ads.
        /// </summary>
        public bool CanShowAds()
        {
            return !SeasonalPackManager.Instance.IsPackPurchased(SeasonalPackManager.PackType.WELCOME);
        }

        public bool HasRewardedVideo()
        {
            return GoogleMobileAd.IsRewardedVideoReady;
        }

        /// <summary>
        /// Plays a rewarded video and calls onRewarded once it was watched; without a video ready nothing plays
        /// and nothing is given.
        /// </summary>
        public void ShowRewardedVideo(System.Action onRewarded)
        {
            if (!HasRewardedVideo())
            {
                WelrinorLog.Warn("No rewarded video to show");
                return;
            }
            pendingReward = onRewarded;
            GoogleMobileAd.OnRewardedVideoWatched -= RewardedVideoWatched;
            GoogleMobileAd.OnRewardedVideoWatched += RewardedVideoWatched;
            GoogleMobileAd.ShowRewardedVideo();
        }

        private void RewardedVideoWatched()
        {
            System.Action reward = pendingReward;
            pendingReward = null;
            reward?.Invoke();
        }
    }
}
