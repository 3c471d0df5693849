namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    /// <summary>
    /// The client for the adloader.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when the ad loader fails to load an ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when the ad loader has loaded a custom template ad.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Calls the load ad method.
        /// </summary>
        /// <param name="request">The request.</param>
        void LoadAd(AdRequest request);
    }
}
