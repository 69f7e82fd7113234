/*
 * A custom purchase exposes its product id and takes its recorded outcome.
 */
namespace GoogleMobileAds.Api {
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }
}
