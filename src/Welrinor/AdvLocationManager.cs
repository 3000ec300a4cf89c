/*
 * Decides whether an interstitial may be shown for a given ad location, then requests it from
 * AdvManager. The gates use downloaded config thresholds, time since the last ad, time since
 * startup, a premium factor, the highest unlocked level and total play time. ShowAd reports
 * whether an ad was requested.
 */
using UnityEngine;

namespace Welrinor
{
    public class AdvLocationManager : WelrinorSingleton<AdvLocationManager>
    {
        /// <summary>
        /// Startup delay in seconds, compared with Time.realtimeSinceStartup.
        /// </summary>
        float FIRST_AD_DELAY = 30;

        int MaxLevel
        {
            get
            {
                return UnlockManager.Instance.MaxLevelUnlocked;
            }
        }

        int GetUnlockLevel(AdLocation loc)
        {
            switch (loc)
            {
                case AdLocation.QUEST_COMPLETE:
                    return ConfigDownloader.Instance.config.setting.AdLevelQuest;
                case AdLocation.SPIN_WHEEL:
                    return ConfigDownloader.Instance.config.setting.AdLevelSpinWheel;
                case AdLocation.LOCAL_GIFT:
                    return ConfigDownloader.Instance.config.setting.AdLevelLocalGift;
                case AdLocation.MAP_FORCE:
                    return ConfigDownloader.Instance.config.setting.AdLevelMap;
                case AdLocation.MENU_SCREEN:
                    return ConfigDownloader.Instance.config.setting.AdLevelMenu;
                default:
                    WelrinorLog.Error("GetUnlockLevel: " + loc);
                    // An unknown location logs an error and returns 0, so the level gate always
                    // passes for it.
                    return 0;
            }
        }

        float GetUnlockTotalMinutes(AdLocation loc)
        {
            switch (loc)
            {
                case AdLocation.QUEST_COMPLETE:
                case AdLocation.SPIN_WHEEL:
                case AdLocation.LOCAL_GIFT:
                case AdLocation.MAP_FORCE:
                    // These thresholds are compared with LocalAnalytics' GetTotalTimePlayed in
                    // CanShowAd.
                    return 30;
                case AdLocation.MENU_SCREEN:
                    return 60;
                default:
                    WelrinorLog.Error("GetUnlockLevel: " + loc);
                    return 0;
            }
        }

        bool CanShowAd(AdLocation location)
        {
            if (ConfigDownloader.Instance.config.setting == null)
            {
                WelrinorLog.Error("Setting is null: " + ConfigDownloader.Instance.config.ToString());
                return false;
            }

            // MinGapAdLocation is MinGap / 5, so the default MinGap of 90 requires 18 seconds
            // since the last ad.
            if (AdvManager.Instance.GetLastAdShownDeltaSec() < ConfigDownloader.Instance.config.setting.MinGapAdLocation)
            {
                return false;
            }

            if (WelrinorLibSetting.IsAmazonUnderground())
            {
                // On this platform branch only the level threshold applies, skipping the startup
                // delay, premium and play-time gates; e.g. the default 20 allows ads from level
                // 20.
                return MaxLevel >= ConfigDownloader.Instance.config.setting.AdLevelUnderground;
            }

            if (Time.realtimeSinceStartup < FIRST_AD_DELAY)
            {
                return false;
            }

            // Any positive premium factor blocks ads at every location.
            if (AdvManager.Instance.GetPremimumFactor() > 0)
            {
                return false;
            }

            // Both thresholds must be met; e.g. MAP_FORCE with the default AdLevelMap of 100 needs
            // level 100 and a play time of at least 30.
            return MaxLevel >= GetUnlockLevel(location)
                && LocalAnalytics.Instance.GetTotalTimePlayed() >= GetUnlockTotalMinutes(location);
        }

        public bool ShowAd(AdLocation location, float delay = 0)
        {
            if (CanShowAd(location))
            {
                AdvManager.Instance.ShowInterstitial(delay);
                return true;
            }

            return false;
        }
    }
}
