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

        /// <summary>
        /// The focus moves round the window: Down from the buttons of a menu page goes on to the
        /// window's Back button.
        /// </summary>
        public static bool bCyclicMoving;
    }
}
