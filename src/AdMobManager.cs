using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banners at the top or bottom of the screen, and an interstitial that is loaded ahead and shown
/// on demand. The ids are Google's published sample ad units.
/// </summary>
public class AdMobManager : MonoBehaviour
{
    const string BannerAdUnitId = "ca-app-pub-3940256099942544/6300978111";
    const string InterstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";

    private BannerView Banner;
    private InterstitialAd Interstitial;

    public void RequestBannerTop()
    {
        this.RequestBanner(AdPosition.Top);
    }

    public void RequestBannerBottom()
    {
        this.RequestBanner(AdPosition.Bottom);
    }

    private void RequestBanner(AdPosition position)
    {
        if (Banner != null)
        {
            Banner.Destroy();
        }
        Banner = new BannerView(BannerAdUnitId, AdSize.SmartBanner, position);
        Banner.LoadAd(new AdRequest.Builder().Build());
        Banner.Show();
    }

    public void HideBanner()
    {
        if (Banner != null)
        {
            Banner.Hide();
        }
    }

    public void RequestInterstitial()
    {
        Interstitial = new InterstitialAd(InterstitialAdUnitId);
        Interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (Interstitial.IsLoaded())
        {
            Interstitial.Show();
        }
    }
}
