namespace Welrinor
{
    /// <summary>
    /// A gift that the remote config (ConfigDownloader.Config.toAward) or a push message hands to
    /// the player: its id and the coins it awards.
    /// </summary>
    public class AdminGift
    {
        public string Id { get; set; }

        public int AwardCoins { get; set; }
    }
}
