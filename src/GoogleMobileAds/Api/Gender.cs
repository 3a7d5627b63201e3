namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the Gender options.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Zero is the enum default, so an unset value means Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
