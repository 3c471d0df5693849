namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Indicates the native ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Sole member, value 0, so a default NativeAdType is CustomTemplate.
        /// </summary>
        CustomTemplate
    }
}
