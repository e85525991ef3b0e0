using System;

namespace GoogleMobileAds.Common
{
    // Exposes publicly available methods for a GADBannerView object.
    public interface IBannerClient
    {
        // An event for listening for successful loads.
        event EventHandler<EventArgs> OnAdLoaded;

        // An event for listening for failed loads.
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // An event for when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // An event for when an ad has removed an overlay that covered the screen.
        event EventHandler<EventArgs> OnAdClosed;

        // An event for when the user has left the app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create banner view using string AdUnitId.
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position);

        // Create banner view using string AdUnitId.
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y);

        // Send ad request to load a banner ad into the GADBannerView.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Shows the GADBannerView on your view hierarchy.
        void ShowBannerView();

        // Hide the GADBannerView on your view hierarchy.
        void HideBannerView();

        // Remove GADBannerView from view.
        void DestroyBannerView();
    }
}
