namespace Welrinor
{
    /// <summary>
    /// The game's side of in-app purchases, over the store client.
    /// </summary>
    public class BillingManager : WelrinorSingleton<BillingManager>
    {
        /// <summary>
        /// Connects the store client; the shop loads its products once it is connected.
        /// </summary>
        public void Initialize()
        {
            UM_InAppPurchaseManager.Client.Connect();
        }
    }
}
