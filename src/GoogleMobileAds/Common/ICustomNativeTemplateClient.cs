namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// The client for the custom native ad template.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the custom native template id.
        /// </summary>
        /// <returns>The template id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image as a byte array.
        /// </summary>
        /// <returns>The image as a byte array.</returns>
        /// <param name="key">The asset's name.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available assets.
        /// </summary>
        /// <returns>The list of available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text asset.
        /// </summary>
        /// <returns>The text asset.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression();
    }
}
