using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface is internal, so code outside this assembly cannot implement it. Only
    /// OnAdFailedToLoad carries its own event data. The other events use plain EventArgs.
    /// </summary>
    internal interface IBannerClient  {

        // Raised when an ad request successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the user is about to return to the application after clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an adView.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads a new ad.
        void LoadAd(AdRequest request);

        // Shows the BannerView on the screen.
        void ShowBannerView();

        // Hides the Banner Ad from view.
        void HideBannerView();

        // Destroys the BannerView.
        void DestroyBannerView();
    }
}
