// Stand-ins for the ad SDKs: no ad is shown. AdsCalling remembers what was asked for, DMAD gives
// the store page URLs the menus open, and the Unity Ads mediation client is an empty singleton.
public class AdsCalling
{
    public static readonly AdsCalling Instance = new AdsCalling();
    /// <summary>The last ad asked for: "Interstitial" or "CrossPromotion".</summary>
    public string shown;
    public void ShowInterstitial() { shown = "Interstitial"; }
    public void ShowCrossPromotion() { shown = "CrossPromotion"; }
}

public class DMAD
{
    public static readonly DMAD Instance = new DMAD();
    public string rateUsUrl = "market://details?id=com.example.game";
    public string moreFunUrl = "market://search?q=pub:Example";
    public string ShowRateUs() => rateUsUrl;
    public string ShowMoreFun() => moreFunUrl;
}

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient { }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient
    {
        public static readonly UnityAdsClient Instance = new UnityAdsClient();
    }
}
