using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // AdLoader object
    public interface IAdLoaderClient
    {
        // An event for listening for any Load Decision - INativeAdLoaderListener(android)
        // IApplicationDelegate(iOS)
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // An event for listening for successful loads of each available native custom template.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        //Send ad request to load a unified ad.
        void LoadAd(AdRequest request);
    }
}
