namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Represents a location position on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Members take implicit values 0 to 6, so reordering changes any cast or stored value.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
