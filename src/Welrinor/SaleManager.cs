namespace Welrinor
{
    /// <summary>
    /// The sales running in the shop.
    /// </summary>
    public class SaleManager : WelrinorSingleton<SaleManager>
    {
        /// <summary>
        /// The in-app bonus sale running now, or null.
        /// </summary>
        public DailySale.SaleInfo GetIAPSaleInfo()
        {
            return DailySale.GetLargestSale(DailySale.SaleInfo.Type.IN_APP_BONUS);
        }

        /// <summary>
        /// The percent of extra gems that the running sale gives, 0 without a sale.
        /// </summary>
        public int GetIAPSale()
        {
            DailySale.SaleInfo sale = GetIAPSaleInfo();
            return sale != null ? sale.percent : 0;
        }

        /// <summary>
        /// Called when the shop opens, so a running sale counts as seen.
        /// </summary>
        public void SaleViewed()
        {
            int sale = GetIAPSale();
            if (sale > 0)
            {
                WelrinorGoogleAnalytics.Client.SendEventHit("Viewed", Constants.Firebase.ViewedNameValues.SALE, sale.ToString());
            }
        }
    }
}
