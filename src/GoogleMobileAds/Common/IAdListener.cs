namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Hooks an ad client fires over an ad's life. Closing comes before closed, and a failed load
    /// passes a message instead of loaded.
    /// </summary>
    interface IAdListener
    {
        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is shown.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when an ad is closing.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when an ad is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad leaves the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
