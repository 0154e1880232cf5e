namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Banner client: creation fixes the unit id, size and position. Show and hide only change
    /// visibility, while destroy frees the view's resources.
    /// </summary>
    interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view using the specified properties.
        /// </summary>
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                GoogleMobileAds.Api.AdPosition position);

        /// <summary>
        /// Loads an ad.
        /// </summary>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>
        /// Shows the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view, freeing up any allocated resources.
        /// </summary>
        void DestroyBannerView();
    }
}
