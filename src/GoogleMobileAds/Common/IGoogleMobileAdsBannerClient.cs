using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform client for a banner ad; the view must be created before an ad is loaded into it.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// 
        /// Call this function before loading an ad.
        /// </summary>
        /// <param name="adUnitId">The ad unit identifier.</param>
        /// <param name="adSize">Size of the ad.</param>
        /// <param name="position">The position.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads the ad with the given ad request.
        /// </summary>
        /// <param name="request">The request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Show the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hide the banner view from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
