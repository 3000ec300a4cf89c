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
    }
}
