namespace UIC.Managers
{
    /// <summary>
    /// Which inputs the user has: a remote control on a TV, touch on phones and tablets.
    /// </summary>
    public static class InputTypeManager
    {
        public static bool bRcPressent;
        public static bool bTouchPressent;

        public static void OnDisplayFormat(EDisplayFormat format)
        {
            bRcPressent = format == EDisplayFormat.TV;
            bTouchPressent = format == EDisplayFormat.Handphone || format == EDisplayFormat.Tablet;
        }

        /// <summary>
        /// Raised when a touch screen came or went.
        /// </summary>
        public static event NoPCL.SimpleEventHandler TouchPresentChanged;
    }
}
