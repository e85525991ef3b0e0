namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top of the screen, horizontally centered.
        /// </summary>
        Top = 0,
        
        /// <summary>
        /// The bottom of the screen, horizontally centered.
        /// </summary>
        Bottom,

        /// <summary>
        /// The top left corner of the screen.
        /// </summary>
        TopLeft,
        
        /// <summary>
        /// The top right corner of the screen.
        /// </summary>
        TopRight,
        
        /// <summary>
        /// The bottom left corner of the screen.
        /// </summary>
        BottomLeft,
        
        /// <summary>
        /// The bottom right corner of the screen.
        /// </summary>
        BottomRight,
        
        /// <summary>
        /// The center of the screen, both horizontally and vertically.
        /// </summary>
        Center,
    }
}
