namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interstitial client: create it with an ad unit id and load it with a request. IsLoaded
    /// reports whether ShowInterstitial has an ad ready to display.
    /// </summary>
    interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates a new interstitial using the specified ad unit Id.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an interstitial ad.
        /// </summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>
        /// Returns true if the ad is loaded and ready to be displayed.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial, freeing up any allocated resources.
        /// </summary>
        void DestroyInterstitial();
    }
}
