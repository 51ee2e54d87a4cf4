using GoogleMobileAds.Common.Mediation.UnityAds;
using GoogleMobileAds.Android.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// Factory class that creates the UnityAds mediation client instance.
    /// </summary>
    public class UnityAdsClientFactory
    {
        /// <summary>
        /// Returns the UnityAds mediation client instance.
        /// </summary>
        public static IUnityAdsClient UnityAdsInstance()
        {
        #if UNITY_ANDROID
            return UnityAdsClient.Instance;
        #else
            return null;
        #endif
        }
    }
}
