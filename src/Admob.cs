/*
 * Wraps Google Mobile Ads in static members so any script can show or hide one shared bottom
 * banner and one interstitial. Whichever runs first of Start or showBanner creates and loads the
 * banner, and the static field keeps it across scenes. RequestInterstitial has to run before
 * showInterBanner, which does nothing until the ad has loaded. setShowInterBanner only sets a flag
 * that Update acts on in the next frame.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class Admob : MonoBehaviour
{
    public static BannerView bannerView;
    public static InterstitialAd interstitial = null;
    private static bool isShowInter;
    // Use this for initialization
    void Start()
    {
        if (bannerView == null)
        {
            bannerView = new BannerView("ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared after one attempt, so an interstitial that has not loaded yet is
        // skipped and not retried.
        if (isShowInter)
        {
            showInterBanner();
            isShowInter = false;
        }
    }

    public static void hideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public static void showBanner()
    {
        if (bannerView == null)
        {
            bannerView = new BannerView("ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
        bannerView.Show();
    }

    public static void RequestInterstitial()
    {
        // Each call replaces the previous interstitial object with a fresh load.
        interstitial = new InterstitialAd("ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID");
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public static void showInterBanner()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public static void setShowInterBanner(bool isShow)
    {
        isShowInter = isShow;
    }       
}
