namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles purchases that the app processes itself, each given as an ICustomInAppPurchase.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the in app purchase.
        /// </summary>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
