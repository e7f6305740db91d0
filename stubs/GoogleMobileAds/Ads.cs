// Stand-in for the mobile ads SDK: banners and interstitials that keep their loaded and shown
// state and show nothing.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class BannerView
    {
        /// <summary>Host: the banner made last.</summary>
        public static BannerView current;
        public bool loaded, shown, destroyed;

        public BannerView(string adUnitId, AdSize adSize, Enum position) { current = this; }

        public void LoadAd(AdRequest request) { loaded = true; }
        public void Show() { shown = !destroyed; }
        public void Hide() { shown = false; }
        public void Destroy() { destroyed = true; shown = false; }
    }

    public class InterstitialAd
    {
        /// <summary>Host: the interstitial made last.</summary>
        public static InterstitialAd current;
        public bool loaded, destroyed;
        public int shown;

        public InterstitialAd(string adUnitId) { current = this; }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded && !destroyed; }
        public void Show() { shown++; }
        public void Destroy() { destroyed = true; }
    }
}
