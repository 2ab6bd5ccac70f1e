/*
 * Keeps one ad controller reachable through the static _instance set in Awake. Start creates,
 * loads and shows a bottom banner and routes its opening event to
 * PauseMenuScript._instance.AdPause, so the pause script's instance must be set before this Start
 * runs. RequestIntersitial makes and loads a new interstitial on each call, replacing the one
 * CleanUp would destroy.
 */
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Shows the banner during play and hands out interstitials; tapping the banner pauses the game.
/// </summary>
public class GoogleAdsBanner : MonoBehaviour
{
    public static GoogleAdsBanner _instance;

    public string BannerUnitId = "BANNER_AD_UNIT_ID";
    public string InterstitialUnitId = "INTERSTITIAL_AD_UNIT_ID";

    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        bannerView = new BannerView(BannerUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.OnAdOpening += PauseMenuScript._instance.AdPause;
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public InterstitialAd RequestIntersitial()
    {
        interstitial = new InterstitialAd(InterstitialUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
        return interstitial;
    }

    public void CleanUp()
    {
        if (bannerView != null)
            bannerView.Destroy();
        if (interstitial != null)
            interstitial.Destroy();
    }
}
