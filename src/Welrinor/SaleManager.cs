namespace Welrinor
{
    /// <summary>
    /// The sales running in the shop.
    /// </summary>
    public class SaleManager : WelrinorSingleton<SaleManager>
    {
        /// <summary>
        /// Called when the shop opens, so the sale counts as seen.
        /// </summary>
        public void SaleViewed()
        {
            WelrinorLog.Info("Sale viewed");
        }
    }
}
