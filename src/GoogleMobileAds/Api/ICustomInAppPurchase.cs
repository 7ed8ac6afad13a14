namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The outcome reported for a custom in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }

    /// <summary>
    /// Represents a callable interface for a custom in app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product Id for the purchased product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the in app purchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
