using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position on screen where an AdView will be anchored to after being loaded.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Anchors the AdView to the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Anchors the AdView to the bottom of the screen.
        /// </summary>
        Bottom = 1
    }
}
