/*
 * Contract for code that is handed a custom in-app purchase to process.
 */
namespace GoogleMobileAds.Api {
    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
