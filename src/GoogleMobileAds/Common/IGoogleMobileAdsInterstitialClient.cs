using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform client for a full-screen interstitial; create it, load an ad, then check IsLoaded
    /// before showing it.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {

        /// <summary>
        /// Creates an interstitial ad.
        /// 
        /// Call this function before loading an ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit identifier.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads the ad with the given ad request.
        /// </summary>
        /// <param name="request">The request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines whether an ad is loaded.
        /// </summary>
        /// <returns><c>true</c> if an ad is loaded; otherwise, <c>false</c>.</returns>
        bool IsLoaded();

        /// <summary>
        /// Show the loaded ad on the screen.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();

    }
}
