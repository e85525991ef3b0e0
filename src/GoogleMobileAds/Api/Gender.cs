#if !UNITY_IPHONE
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown = 0,
        
        /// <summary>
        /// A male gender.
        /// </summary>
        Male,

        /// <summary>
        /// A female gender.
        /// </summary>
        Female,
    }
}
#endif  // !UNITY_IPHONE
