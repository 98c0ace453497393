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
        /// Sets the safe area around the content and the other values the OS gives the window;
        /// by default there are none.
        /// </summary>
        public virtual void SetupSafeAreaAndOtherOSParams()
        {
        }

        /// <summary>
        /// Sets the sizes of fonts and elements (Dimentions) from the settings and the screen; by
        /// default they keep their values.
        /// </summary>
        public virtual void UpdateFontSize()
        {
        }

        /// <summary>
        /// The OSD's opacity, 0-255; opaque by default.
        /// </summary>
        public virtual int GetCurrentOsdTransparency()
        {
            return 255;
        }
    }
}
