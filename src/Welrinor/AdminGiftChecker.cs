using CodeStage.AntiCheat.ObscuredTypes;

namespace Welrinor
{
    /// <summary>
    /// Awards the gifts that the remote config (ConfigDownloader.Config.toAward) lists or a push
    /// message carries. Each gift id is awarded once, whichever way it arrives.
    /// </summary>
    public class AdminGiftChecker : WelrinorSingleton<AdminGiftChecker>
    {
        private const string PP_KEY_AWARDED = "AdminGiftChecker.Awarded.";

        /// <summary>
        /// Awards the first gift of the config not yet awarded; true when one was awarded.
        /// </summary>
        public bool AwardGiftIfAny()
        {
            foreach (AdminGift gift in ConfigDownloader.Instance.config.toAward)
            {
                if (Award(gift))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A push message's gift, as the JSON text of an AdminGift.
        /// </summary>
        public void ReceivedPushAdminGift(string json)
        {
            AdminGift gift = WelrinorJsonConvert.DeserializeObject<AdminGift>(json);
            if (gift == null || string.IsNullOrEmpty(gift.Id))
            {
                WelrinorLog.Error("Invalid admin gift: " + json);
                return;
            }
            Award(gift);
        }

        private bool Award(AdminGift gift)
        {
            if (ObscuredPrefs.HasKey(PP_KEY_AWARDED + gift.Id))
            {
                return false;
            }
            ObscuredPrefs.SetInt(PP_KEY_AWARDED + gift.Id, 1);
            WelrinorLog.Info("Admin gift " + gift.Id + ": " + gift.AwardCoins + " coins");
            ItemManager.Instance.AddGems(gift.AwardCoins, ReasonLabel.AdminGift);
            WelrinorFirebaseAnalytics.SendAdminGiftHit(gift);
            return true;
        }
    }
}
