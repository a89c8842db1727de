// Stand-in for the AdMob plug-in (not the service): it says in the log what it would show or remove.
using UnityEngine;

namespace GoogleMobileAds.Api {

public class AdRequest {
    public class Builder {
        public AdRequest Build() { return new AdRequest(); }
    }
}

public enum AdSize { Banner }
public enum AdPosition { Bottom }

public class BannerView {
    readonly string adUnitId;
    public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
    public void LoadAd(AdRequest request) { Debug.Log("AdMob stand-in: banner " + adUnitId + " shown"); }
    public void Destroy() { Debug.Log("AdMob stand-in: banner " + adUnitId + " removed"); }
}

public class InterstitialAd {
    readonly string adUnitId;
    bool loaded;
    public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
    public void LoadAd(AdRequest request) { loaded = true; }
    public void Show() { if (loaded) Debug.Log("AdMob stand-in: fullscreen " + adUnitId + " shown"); }
}
}
