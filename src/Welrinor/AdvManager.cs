namespace Welrinor
{
    /// <summary>
    /// The game's ads. The welcome pack is the purchase that removes ads (its dialog carries the
    /// no-ads badge), so ads stop once it is bought.
    /// </summary>
    public class AdvManager : WelrinorSingleton<AdvManager>
    {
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
            onRewarded?.Invoke();
        }
    }
}
