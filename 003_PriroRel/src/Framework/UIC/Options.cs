namespace UIC
{
    /// <summary>
    /// The user's settings.
    /// </summary>
    public static class Options
    {
        /// <summary>
        /// The menu stands at the right of the window instead of the left.
        /// </summary>
        public static bool RightMenuMode;

        /// <summary>
        /// A recording shows its size in bytes instead of its duration.
        /// </summary>
        public static bool bRecordSizeinBytes;

        public enum EColorScheme { Dark, LightRed, LightGreen, EinkMode }
        public static EColorScheme ColorScheme = EColorScheme.Dark;

        /// <summary>
        /// The focused view is marked in an opaque colour.
        /// </summary>
        public static bool bHiContrastFocus;

        /// <summary>
        /// A window shows its header with the main menu, where the OS gives windows one.
        /// </summary>
        public static bool bShowAppMenuHeader
        {
            get { return _bShowAppMenuHeader; }
            set
            {
                if (value == _bShowAppMenuHeader)
                    return;
                _bShowAppMenuHeader = value;
                OnShowAppMenuHeaderChanged?.Invoke();
            }
        }
        static bool _bShowAppMenuHeader = true;
        public static event NoPCL.SimpleEventHandler OnShowAppMenuHeaderChanged;
    }
}
