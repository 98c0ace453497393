namespace CPC.Customization
{
    /// <summary>
    /// Values that customize the application.
    /// </summary>
    public static class GlobalCPC
    {
        /// <summary>
        /// Name of the application's folders under the user and machine data folders.
        /// </summary>
        public static string AppFolderName = "PriroRel";

        /// <summary>
        /// Screenshots made for a store hide what they must not show, such as the channel logos
        /// in RU_LOGOS.
        /// </summary>
        public enum EScreenShotMode { None, RU_LOGOS }
        public static EScreenShotMode ScreenShortMode = EScreenShotMode.None;

        /// <summary>
        /// The platform the program runs on; set at start.
        /// </summary>
        public static ECpcPlatform CpcPlatform;
    }
}
