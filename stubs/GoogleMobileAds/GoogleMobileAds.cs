// Stand-in for the Google Mobile Ads SDK (not Google's code): no ad service is reached. Loading always
// succeeds, and showing plays the ad to its end at once, raising the events in the SDK's order.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Destroy() { }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        bool loaded;

        public bool IsLoaded() { return loaded; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }
        public bool IsLoaded() { return loaded; }
        public void LoadAd(AdRequest request) { loaded = true; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
        }
    }
}
