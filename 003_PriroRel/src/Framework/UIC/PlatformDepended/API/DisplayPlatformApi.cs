namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The display part of the platform; the host sets _m at start.
    /// </summary>
    public static class DisplayPlatformApi
    {
        public static IDisplayPlatformApi _m;

        public static void UpdateDisplayFormat(ref EDisplayFormat format)
        {
            if (_m != null)
                _m.UpdateDisplayFormat(ref format);
        }

        /// <summary>
        /// The platform tells the screen's unsafe edges and its own bars' heights, which the
        /// window's panels keep clear.
        /// </summary>
        public static void SetupSafeAreaAndOtherOSParams()
        {
            if (_m != null)
                _m.SetupSafeAreaAndOtherOSParams();
        }

        public static void UpdateFontSize()
        {
            if (_m != null)
                _m.UpdateFontSize();
        }
    }
}
