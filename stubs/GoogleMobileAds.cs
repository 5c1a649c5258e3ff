// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api, GoogleMobileAds.Common): no ad
// service is reached. A load completes at once, each call is printed, and the banner's state and
// the count of interstitials shown can be read.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public bool showing { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => Console.WriteLine("[ads] banner created");

        public void LoadAd(AdRequest request) => Console.WriteLine("[ads] banner loaded");

        public void Show()
        {
            showing = true;
            Console.WriteLine("[ads] banner shown");
        }

        public void Hide()
        {
            showing = false;
            Console.WriteLine("[ads] banner hidden");
        }
    }

    public class InterstitialAd
    {
        public static int shown;
        private bool loaded;

        public InterstitialAd(string adUnitId) => Console.WriteLine("[ads] interstitial requested");

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            shown++;
            Console.WriteLine("[ads] interstitial shown");
        }
    }
}

namespace GoogleMobileAds.Common
{
    /// <summary>Empty: only lets the scripts' using directive resolve.</summary>
    public static class Placeholder
    {
    }
}
