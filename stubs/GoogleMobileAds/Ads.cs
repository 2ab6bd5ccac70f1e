// Plain stand-in for the Mobile Ads service. There is no ad network here: a banner shows as a
// button object named "Banner", and an interstitial fails to load on a later frame.
using System;
using UnityEngine;
using UnityEngine.UI;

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

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        GameObject banner;
        public event EventHandler<EventArgs> OnAdOpening;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            if (banner) return;
            banner = new GameObject("Banner", typeof(RectTransform), typeof(Button));
            banner.GetComponent<Button>().onClick.AddListener(() => { if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty); });
        }

        public void Show() { if (banner) banner.SetActive(true); }
        public void Hide() { if (banner) banner.SetActive(false); }
        public void Destroy() { if (banner) UnityEngine.Object.Destroy(banner); }
    }

    public class InterstitialAd
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        // No interstitial loads here, so none is ever shown or closed.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Host.Later(() =>
            {
                if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No network" });
            });
        }

        public bool IsLoaded() { return false; }
        public void Show() { }
        public void Destroy() { }
    }
}
