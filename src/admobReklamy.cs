/*
 * Shows AdMob ads. Awake stores the component in globalData.dataGlobal.admobAds so it can be
 * reached from there. wlaczAdmobBanner puts a banner at the bottom, zniszczBanner removes it, and
 * wlaczAdmobFullscreen loads and shows a fullscreen ad in one call.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob banner and fullscreen ads; registers itself in globalData for the scripts that show them.
/// </summary>
public class admobReklamy : MonoBehaviour {

    const string bannerId = "YOUR_ADMOB_BANNER_ID";
    const string fullscreenId = "YOUR_ADMOB_FULLSCREEN_ID";
    BannerView banner;

    void Awake()
    {
        globalData.dataGlobal.admobAds = this;
    }

    public void wlaczAdmobBanner()
    {
        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest.Builder().Build());
    }

    public void zniszczBanner()
    {
        // The field is cleared after removal, so a second call, or a call before any banner, does
        // nothing.
        if (banner != null)
        {
            banner.Destroy();
            banner = null;
        }
    }

    public void wlaczAdmobFullscreen()
    {
        InterstitialAd fullscreen = new InterstitialAd(fullscreenId);
        fullscreen.LoadAd(new AdRequest.Builder().Build());
        fullscreen.Show();
    }
}
