namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// Defines the interface for global level ad client.
    public interface IMobileAdsClient
    {
        /// Initializes the ads SDK with the given app id.
        void Initialize(string appId);
    }
}
