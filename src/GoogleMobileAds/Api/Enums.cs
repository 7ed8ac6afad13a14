namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values for ad targeting; Unknown is the first, and so default, value.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// The ad position used when placing a banner view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Where a banner view is anchored on screen.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum NativeAdType
    {
        CustomTemplate
    }
}
