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
        /// How much one press of a volume key changes the volume (0-100 scale).
        /// </summary>
        public static int VolumeStep = 5;
    }
}
