namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// What a platform adds to the display state; by default it keeps what was detected.
    /// </summary>
    public abstract class IDisplayPlatformApi
    {
        /// <summary>
        /// A platform may change the format detected from the device idiom.
        /// </summary>
        public virtual void UpdateDisplayFormat(ref EDisplayFormat format)
        {
        }

        /// <summary>
        /// A platform whose screen has unsafe edges or bars of its own over the program sets
        /// them; a desktop window has none.
        /// </summary>
        public virtual void SetupSafeAreaAndOtherOSParams()
        {
        }
    }
}
